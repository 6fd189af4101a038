using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Providers.Phone;
using Alteza.Mobile.Cross.Services.Analytics;
using Alteza.Mobile.Model.Analytics;
using System;
using System.Collections.Generic;

namespace Alteza.Mobile.Cross.Services.Tracing
{
    /// <summary>
    /// Wraps analytics calls, turning the Trace enum into the action name and adding device details
    /// to exceptions.
    /// </summary>
    public class TraceService : ITraceService
    {
        private readonly IAnalyticsService analyticsService;

        public TraceService(IAnalyticsService analyticsService)
        {
            this.analyticsService = analyticsService;
        }

        public void AnalyticsSendEvent(Trace action, string category, string userName, string viewName)
        {
            var analyticsModel = new AnalyticsModel()
            {
                Action = action.ToString(),
                Category = category,
                UserName = userName,
                ViewName = viewName
            };
            analyticsService.SendEvent(analyticsModel);
        }

        public void AnalyticsSendEvent(Trace action, string category, string userName, string viewName, Dictionary<string, string> data)
        {
            var analyticsModel = new AnalyticsModel()
            {
                Action = action.ToString(),
                Category = category,
                UserName = userName,
                ViewName = viewName,
                Data = data
            };
            analyticsService.SendEvent(analyticsModel);
        }

        /// <summary>
        /// The "Date" entry holds the phone model value, as it is written here, and the stack trace
        /// may be null for an exception that was never thrown.
        /// </summary>
        public void SendException(Exception ex, string userName, string viewName, IPhoneService phoneService)
        {
            AnalyticsModel analyticsModel = new AnalyticsModel()
            {
                UserName = userName,
                ViewName = viewName,
                Exception = ex,
                Data = new Dictionary<string, string>
                {
                    {  "Date", phoneService.GetPhoneModel() },
                    {  "PhoneModel", phoneService.GetPhoneModel() },
                    {  "VersionOS", phoneService.GetVersion() },
                    {  "OS", phoneService.GetOS() },
                    {  "StackTrace", ex.StackTrace }
                }
            };

            analyticsService.SendException(analyticsModel);
        }

        public void SendView(string viewName, string userName)
        {
            analyticsService.SendView(viewName, userName);
        }
    }
}
