/*
 * Contract for tracing: events tagged with a Trace action, category, user and view, plus exception
 * reports and view hits.
 */
using System;
using System.Collections.Generic;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Providers.Phone;

namespace Alteza.Mobile.Cross.Services.Tracing
{
    public interface ITraceService
    {
        void AnalyticsSendEvent(Trace action, string category, string userName, string viewName);
        /// <summary>
        /// Overload that adds a dictionary of extra string data to the event.
        /// </summary>
        void AnalyticsSendEvent(Trace action, string category, string userName, string viewName, Dictionary<string, string> data);
        void SendException(Exception ex, string userName, string viewName, IPhoneService phoneService);
        void SendView(string viewName, string userName);
    }
}
