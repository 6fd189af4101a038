using Alteza.Mobile.Infrastructure.Repositories.Analytics;
using Alteza.Mobile.Model.Analytics;
using Alteza.Mobile.Model.Login;

namespace Alteza.Mobile.Cross.Services.Analytics
{
    /// <summary>
    /// Pass-through to the analytics repository; calls return nothing, so callers get no result
    /// from a send.
    /// </summary>
    public class AnalyticsService : IAnalyticsService
    {
        private readonly IAnalyticsRepository analyticsRepository;

        public AnalyticsService(IAnalyticsRepository analyticsRepository)
        {
            this.analyticsRepository = analyticsRepository;
        }

        public void SendEvent(AnalyticsModel @event)
        {
            this.analyticsRepository.SendEvent(@event);
        }

        public void SendException(AnalyticsModel @event)
        {
            this.analyticsRepository.SendException(@event);
        }

        /// <summary>
        /// View name and user name are forwarded unchanged.
        /// </summary>
        public void SendView(string viewName, string userName)
        {
            this.analyticsRepository.SendView(viewName, userName);
        }
    }
}
