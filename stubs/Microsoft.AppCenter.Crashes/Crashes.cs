// Stand-in for App Center Crashes (an error-reporting service, not rebuilt): each error tracked is
// kept, in order, in Crashes.Errors with its properties and the user id of the moment; the user's
// confirmation choice is kept too.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter.Crashes
{
    public enum UserConfirmation
    {
        AlwaysSend
    }

    public static class Crashes
    {
        public static List<TrackedError> Errors { get; } = new List<TrackedError>();

        public static UserConfirmation? Confirmation { get; private set; }

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            var tracked = new TrackedError(exception, properties == null ? null : new Dictionary<string, string>(properties), AppCenter.UserId);
            lock (Errors)
                Errors.Add(tracked);
        }

        public static void NotifyUserConfirmation(UserConfirmation userConfirmation)
        {
            Confirmation = userConfirmation;
        }

        public class TrackedError
        {
            public TrackedError(Exception exception, IDictionary<string, string> properties, string userId)
            {
                Exception = exception;
                Properties = properties;
                UserId = userId;
            }

            public Exception Exception { get; }

            public IDictionary<string, string> Properties { get; }

            public string UserId { get; }
        }
    }
}
