// Stand-in for the cross-platform part of Plugin.AzurePushNotification (CrossAzurePushNotification,
// IAzurePushNotification, its event handlers and event args). It keeps the device token and the
// registered tags, and raises the events when the platform part reports a token or a notification
// through the public methods of AzurePushNotificationImplementation. No hub is contacted.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Plugin.AzurePushNotification
{
    public delegate void AzurePushNotificationTokenEventHandler(object source, AzurePushNotificationTokenEventArgs e);

    public delegate void AzurePushNotificationDataEventHandler(object source, AzurePushNotificationDataEventArgs e);

    public delegate void AzurePushNotificationResponseEventHandler(object source, AzurePushNotificationResponseEventArgs e);

    public class AzurePushNotificationTokenEventArgs : System.EventArgs
    {
        public AzurePushNotificationTokenEventArgs(string token) => Token = token;

        public string Token { get; }
    }

    public class AzurePushNotificationDataEventArgs : System.EventArgs
    {
        public AzurePushNotificationDataEventArgs(IDictionary<string, object> data) => Data = data;

        public IDictionary<string, object> Data { get; }
    }

    public class AzurePushNotificationResponseEventArgs : System.EventArgs
    {
        public AzurePushNotificationResponseEventArgs(IDictionary<string, object> data) => Data = data;

        public IDictionary<string, object> Data { get; }
    }

    public interface IAzurePushNotification
    {
        event AzurePushNotificationTokenEventHandler OnTokenRefresh;

        event AzurePushNotificationDataEventHandler OnNotificationReceived;

        event AzurePushNotificationResponseEventHandler OnNotificationOpened;

        string Token { get; }

        bool IsRegistered { get; }

        string[] Tags { get; }

        Task RegisterAsync(string[] tags);

        Task UnregisterAsync();

        void ClearAllNotifications();
    }

    public static class CrossAzurePushNotification
    {
        public static IAzurePushNotification Current => Implementation;

        /// <summary>The same object as Current, for the platform part that drives it.</summary>
        public static AzurePushNotificationImplementation Implementation { get; } = new AzurePushNotificationImplementation();
    }

    public class AzurePushNotificationImplementation : IAzurePushNotification
    {
        private readonly List<IDictionary<string, object>> notifications = new List<IDictionary<string, object>>();

        public event AzurePushNotificationTokenEventHandler OnTokenRefresh;

        public event AzurePushNotificationDataEventHandler OnNotificationReceived;

        public event AzurePushNotificationResponseEventHandler OnNotificationOpened;

        public string Token { get; private set; }

        /// <summary>A registration needs tags and a device token; it waits for the token otherwise.</summary>
        public bool IsRegistered => Tags.Length > 0 && !string.IsNullOrEmpty(Token);

        public string[] Tags { get; private set; } = new string[0];

        /// <summary>Notifications received and not yet cleared, as the device's tray holds them.</summary>
        public IReadOnlyList<IDictionary<string, object>> Notifications => notifications;

        public Task RegisterAsync(string[] tags)
        {
            Tags = tags ?? new string[0];
            return Task.CompletedTask;
        }

        public Task UnregisterAsync()
        {
            Tags = new string[0];
            return Task.CompletedTask;
        }

        public void ClearAllNotifications() => notifications.Clear();

        /// <summary>The platform part reports a new device token (a registration with tags then uses it).</summary>
        public void RefreshToken(string token)
        {
            Token = token;
            OnTokenRefresh?.Invoke(this, new AzurePushNotificationTokenEventArgs(token));
        }

        /// <summary>The platform part reports a notification that has arrived.</summary>
        public void RaiseNotificationReceived(IDictionary<string, object> data)
        {
            notifications.Add(data);
            OnNotificationReceived?.Invoke(this, new AzurePushNotificationDataEventArgs(data));
        }

        /// <summary>The platform part reports that the user opened a notification.</summary>
        public void RaiseNotificationOpened(IDictionary<string, object> data)
        {
            OnNotificationOpened?.Invoke(this, new AzurePushNotificationResponseEventArgs(data));
        }
    }
}
