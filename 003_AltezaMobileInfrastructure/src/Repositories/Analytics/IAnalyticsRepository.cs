using Alteza.Mobile.Model.Analytics;

namespace Alteza.Mobile.Infrastructure.Repositories.Analytics
{
    /// <summary>
    /// Interface to the AppCenter Analytics
    /// </summary>
    public interface IAnalyticsRepository
    {
        /// <summary>
        /// Allow to send event to the AppCenter Analytics
        /// </summary>
        /// <param name="event">Event</param>
        void SendEvent(AnalyticsModel @event);

        /// <summary>
        /// Allow to send exception to the AppCenter Analytics
        /// </summary>
        /// <param name="event">Event</param>
        void SendException(AnalyticsModel @event);

        /// <summary>
        /// Allow to send a view to the user
        /// </summary>
        /// <param name="viewName">View name</param>
        /// <param name="userName">User name</param>
        void SendView(string viewName, string userName);
    }
}
