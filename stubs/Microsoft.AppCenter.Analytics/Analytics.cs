// Stand-in for App Center Analytics (an analytics service, not rebuilt): each event tracked is kept,
// in order, in Analytics.Events with its properties and the user id of the moment.
using System.Collections.Generic;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static List<TrackedEvent> Events { get; } = new List<TrackedEvent>();

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            var tracked = new TrackedEvent(name, properties == null ? null : new Dictionary<string, string>(properties), AppCenter.UserId);
            lock (Events)
                Events.Add(tracked);
        }

        public class TrackedEvent
        {
            public TrackedEvent(string name, IDictionary<string, string> properties, string userId)
            {
                Name = name;
                Properties = properties;
                UserId = userId;
            }

            public string Name { get; }

            public IDictionary<string, string> Properties { get; }

            public string UserId { get; }
        }
    }
}
