/*
 * Contract for reporting events, exceptions and screen views; every method returns void, so
 * callers do not await delivery.
 */
using Alteza.Mobile.Model.Analytics;

namespace Alteza.Mobile.Cross.Services.Analytics
{
    public interface IAnalyticsService
    {
        void SendEvent(AnalyticsModel @event);

        void SendException(AnalyticsModel @event);

        void SendView(string viewName, string userName);
    }
}
