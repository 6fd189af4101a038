using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Alteza.Mobile.Model.Analytics;
using Alteza.Mobile.Model.Login;
using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Repositories.Analytics
{
    /// <summary>
    /// Sends usage events and handled errors to App Center.
    /// </summary>
    public class AnalyticsRepository : IAnalyticsRepository
    {
        private const string ACTION = "Action";
        private const string CATEGORY = "Category";
        private const string USERNAME = "UserName";
        private const string VIEW = "View";
        private const string DATA = "Data";
        public void SendEvent(AnalyticsModel @event)
        {
            // Dictionary.Add throws on a duplicate key, so if Data holds UserName, Action,
            // Category or View, SendEvent throws before anything is tracked.
            Dictionary<string, string> args = new Dictionary<string, string>() {
                {USERNAME, @event.UserName },
                { ACTION, @event.Action },
                { CATEGORY, @event.Category },
                { VIEW, @event.ViewName }
            };
            if (@event.Data != null)
            {
                foreach (KeyValuePair<string, string> item in @event.Data)
                {
                    args.Add(item.Key, item.Value);
                }
            }
            // The event name is the action and category joined by a space. For example, Action
            // "Open" and Category "Alarm" give "Open Alarm".
            WriteAnalytics($"{@event.Action} {@event.Category}", args);
        }

        public void SendException(AnalyticsModel @event)
        {
            if (@event.Data == null)
            {
                @event.Data = new Dictionary<string, string>();
            }
            // This changes the caller's Data dictionary. A second call with the same model throws,
            // because UserName is already present.
            @event.Data.Add(USERNAME, @event.UserName);
            @event.Data.Add(VIEW, @event.ViewName);

            Crashes.TrackError(@event.Exception, @event.Data);
        }

        public void SendView(string viewName, string userName)
        {
            Dictionary<string, string> args = new Dictionary<string, string>() { { USERNAME, userName } };            
            WriteAnalytics(viewName, args);
        }
        
        private void WriteAnalytics(string viewName, Dictionary<string, string> args)
        {
            // Tracking errors are swallowed, so a failure in analytics never reaches the calling
            // code.
            try
            {
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent(viewName, args);
            }
            catch (System.Exception) { }
        }
    }
}
