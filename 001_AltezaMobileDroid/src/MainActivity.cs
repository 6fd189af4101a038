/*
 * Hosts the Xamarin.Forms app as the launcher activity. OnCreate initializes Essentials, Forms,
 * popups, cached images and Google Maps, then loads App. The launch intent and any later intent go
 * to the Azure push manager. The constructor stores the instance statically for the init calls and
 * push handling. Permission requests use code 1, and results are rechecked through the shared
 * helper. Back presses go to the popup plugin first.
 */
using Android;
using Android.App;
using Android.Runtime;
using AndroidX.Core.App;
using Android.Content.PM;
using Android.Gms.Maps;
using Android.OS;
using Android.Widget;
using Alteza.Mobile.Cross;
using Alteza.Mobile.Cross.Helpers;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Plugin.AzurePushNotification;
using Rg.Plugins.Popup;
using Android.Content;

namespace Alteza.Mobile.Droid
{
    [Activity(Label = "Alteza", Theme = "@style/MainTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]    
    public class MainActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// Set in the constructor, so it holds the latest constructed instance; OnCreate relies on
        /// it already pointing at this activity.
        /// </summary>
        public static Android.App.Activity ActivityContext { get; private set; }

        public MainActivity()
        {
            ActivityContext = this;
        }

        public override async void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // While the helper reports false and the system may still show the dialog, the same
            // permissions are requested again with code 1.
            var permit = await PermissionHelper.ConfiguratePermissions();
            // Array.Exists is false for an empty permissions array, so nothing is re-requested in
            // that case.
            if (!permit && Array.Exists(permissions, p => ActivityCompat.ShouldShowRequestPermissionRationale(this, p)))
            {
                ActivityCompat.RequestPermissions(this, permissions, 1);
            }
        }

        /// <summary>
        /// Asks for external storage read and write together under request code 1, the same code
        /// the result handler reuses.
        /// </summary>
        public void Permission()
        {
            ActivityCompat.RequestPermissions(
                this,
                new String[]
                {
                    Manifest.Permission.ReadExternalStorage,
                    Manifest.Permission.WriteExternalStorage,
                },
                1);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Both layouts are assigned before base.OnCreate so the Forms activity picks them up.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;
            base.OnCreate(savedInstanceState);

            Xamarin.Essentials.Platform.Init(ActivityContext, savedInstanceState);

            global::Xamarin.Forms.Forms.Init(ActivityContext, savedInstanceState);
            Popup.Init(this);
            FFImageLoading.Forms.Platform.CachedImageRenderer.Init(true);
            Xamarin.FormsGoogleMaps.Init(ActivityContext, savedInstanceState);

            LoadApplication(new App());
            // Passing the launch Intent lets a notification that started the activity be handled
            // once App is loaded.
            AzurePushNotificationManager.ProcessIntent(ActivityContext, Intent, true);
        }

        /// <summary>
        /// With the SingleTop flag set for notifications, a tap on a running activity arrives here
        /// instead of OnCreate, so it is processed the same way.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            AzurePushNotificationManager.ProcessIntent(ActivityContext, intent, true);
        }

        public override void OnBackPressed()
        {
            // The popup plugin gets the back press first; base.OnBackPressed is passed as the
            // fallback when it does not consume it.
            Popup.SendBackPressed(base.OnBackPressed);
        }
    }
}
