// Stand-in for the plugins' Android halves: Rg.Plugins.Popup's Popup (Init, the back button),
// FFImageLoading's CachedImageRenderer.Init, Xamarin.FormsGoogleMaps.Init,
// Plugin.AzurePushNotification's AzurePushNotificationManager (the device's push registration and
// the notification taps that reach the activity) and Plugin.Badge's BadgeView.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Plugin.Badge.Abstractions;
using Rg.Plugins.Popup.Services;

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Context context) => IsInitialized = true;

        /// <summary>The top popup gets the back press: it closes unless its page takes it. With no
        /// popup, the handler runs. True when a popup was there.</summary>
        public static bool SendBackPressed(Action backPressedHandler = null)
        {
            var popup = PopupNavigation.Instance.PopupStack.LastOrDefault();
            if (popup == null)
            {
                backPressedHandler?.Invoke();
                return false;
            }
            if (!popup.SendBackButtonPressed())
                PopupNavigation.Instance.PopAsync();
            return true;
        }
    }
}

namespace FFImageLoading.Forms.Platform
{
    public class CachedImageRenderer
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(bool? enableFastRenderer) => IsInitialized = true;
    }
}

namespace Xamarin
{
    public static class FormsGoogleMaps
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Activity activity, Bundle bundle)
        {
            Android.Gms.Maps.MapsInitializer.Initialize(activity);
            IsInitialized = true;
        }
    }
}

namespace Plugin.AzurePushNotification
{
    public static class AzurePushNotificationManager
    {
        public static string DefaultNotificationChannelId { get; set; }

        public static string DefaultNotificationChannelName { get; set; }

        public static int IconResource { get; set; }

        public static Color Color { get; set; }

        public static ActivityFlags? NotificationActivityFlags { get; set; }

        public static string ConnectionString { get; private set; }

        public static string NotificationHubPath { get; private set; }

        /// <summary>The device's push service hands the app a new token.</summary>
        public static void Initialize(Context context, string notificationHubConnectionString, string notificationHubPath, bool resetToken,
            bool createDefaultNotificationChannel = true, bool autoRegistration = true)
        {
            ConnectionString = notificationHubConnectionString;
            NotificationHubPath = notificationHubPath;
            if (resetToken || string.IsNullOrEmpty(CrossAzurePushNotification.Implementation.Token))
                CrossAzurePushNotification.Implementation.RefreshToken(Guid.NewGuid().ToString("N"));
        }

        /// <summary>An intent that carries a notification's data (the extras of a tapped
        /// notification) raises OnNotificationOpened with that data.</summary>
        public static void ProcessIntent(Activity activity, Intent intent, bool enableDelayedResponse = true)
        {
            var extras = intent?.Extras;
            if (extras == null || extras.IsEmpty)
                return;
            CrossAzurePushNotification.Implementation.RaiseNotificationOpened(extras.KeySet().ToDictionary(k => k, extras.Get));
        }
    }
}

namespace Plugin.Badge.Droid
{
    public class BadgeView : TextView
    {
        public BadgeView(Context context) : base(context)
        {
        }

        public Color BadgeColor { get; set; }

        public Color TextColor { get; set; }

        public BadgePosition Postion { get; set; }

        public float[] Margins { get; private set; } = new float[4];

        public void SetMargins(float left, float top, float right, float bottom) => Margins = new[] { left, top, right, bottom };
    }
}
