// Stand-in for App Center's AppCenter class (an analytics service, not rebuilt): Start keeps the
// secret and the services started, SetUserId the user that later events and errors are tied to.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static string AppSecret { get; private set; }

        public static List<Type> StartedServices { get; } = new List<Type>();

        public static string UserId { get; private set; }

        public static void Start(string appSecret, params Type[] services)
        {
            AppSecret = appSecret;
            lock (StartedServices)
            {
                foreach (var service in services)
                {
                    if (!StartedServices.Contains(service))
                        StartedServices.Add(service);
                }
            }
        }

        public static void SetUserId(string userId)
        {
            UserId = userId;
        }
    }
}
