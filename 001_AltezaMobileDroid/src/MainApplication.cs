/*
 * Prepares process-wide services before any activity runs. The constructor registers the Android
 * implementations of the shared provider interfaces and builds the container, so OnCreate can
 * resolve settings from it. OnCreate removes a cached maps data file once and sets the
 * notification channel on Android 8.0 and later. It then initializes Azure push notifications from
 * the resolved settings, with icon, color and launch flags. It also routes unhandled exceptions
 * from three sources to App Center crash reporting.
 */
using Android.App;
using Android.Runtime;
using System;
using Android.Graphics;
using Android.OS;
using Plugin.AzurePushNotification;
using Alteza.Mobile.Cross;
using Alteza.Mobile.Cross.Providers.Phone;
using Alteza.Mobile.Cross.Providers.Progress;
using Alteza.Mobile.Cross.Providers.Snack;
using Alteza.Mobile.Cross.Providers.Toast;
using Alteza.Mobile.Cross.Services.Share;
using Alteza.Mobile.Droid.Services;
using Alteza.Mobile.Model.Configuration;
using Microsoft.AppCenter.Crashes;
using Android.Content;
using System.Threading.Tasks;

namespace Alteza.Mobile.Droid
{
    //You can specify additional application information in this attribute http://j.mp/2oaHHB4
    [Application]
    [MetaData("com.google.android.maps.v2.API_KEY", Value = "YOUR_GOOGLE_MAPS_API_KEY")]
    public class MainApplication : Application
    {
        protected MainApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            // Runs in the constructor, ahead of OnCreate, which resolves ISettings from the
            // container built here.
            RegisterService();
        }

        public override void OnCreate()
        {
            base.OnCreate();

            // Errors are caught and reported inside, so startup always continues to push setup.
            DeleteDataFiles();

            // API level 26 is Android 8.0, where notification channels exist; below it the channel
            // id and name are left unset.
            if ((int)Build.VERSION.SdkInt >= 26)
            {
                // Change for your default notification channel id here
                AzurePushNotificationManager.DefaultNotificationChannelId = "DefaultChannel";

                // Change for your default notification channel name here
                AzurePushNotificationManager.DefaultNotificationChannelName = "General";
            }

            // The push hub connection string and hub name come from these settings, so the
            // container must already be built.
            var settings = Startup.Resolve<ISettings>();

            AzurePushNotificationManager.Initialize(
                this,
                settings.PushNotification.ListenConnectionString,
                settings.PushNotification.HubName,
                false,
                true,
                true
                );

            AzurePushNotificationManager.IconResource = Resource.Drawable.splash;
            AzurePushNotificationManager.Color = Color.Argb(1, 38, 51, 127);
            // SingleTop makes a notification tap reuse a running MainActivity, which then receives
            // the intent through OnNewIntent.
            AzurePushNotificationManager.NotificationActivityFlags = (ActivityFlags.SingleTop | ActivityFlags.FromBackground);

            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;
            AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironment_UnhandledExceptionRaiser;
        }

        private void DeleteDataFiles()
        {
            try
            {
                // The "fixed" key in this private preferences file makes the cleanup run once.
                // After a deletion the flag is stored and later launches skip the scan. If no
                // matching file is found, nothing is stored and the directory is scanned again on
                // the next launch.
                var preferences = Android.App.Application.Context.GetSharedPreferences("google_bug_154855417", FileCreationMode.Private);
                if (!preferences.Contains("fixed"))
                {
                    foreach (var item in Android.App.Application.Context.FilesDir.ListFiles())
                    {
                        // Stops at the first file that gets deleted.
                        if (DeleteFile(preferences, item))
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Returns true only for an item named ZoomTables.data. It deletes that item and records
        /// the flag with Apply, which writes the preference asynchronously.
        /// </summary>
        private bool DeleteFile(ISharedPreferences preferences, Java.IO.File item)
        {
            bool result = false;
            if (item.Name == "ZoomTables.data")
            {
                item.Delete();
                preferences.Edit().PutBoolean("fixed", true).Apply();
                result = true;
            }

            return result;
        }

        private void AndroidEnvironment_UnhandledExceptionRaiser(object sender, RaiseThrowableEventArgs e)
        {
            // Marking it handled keeps the Android-side exception from ending the process; it is
            // only reported.
            e.Handled = true;
            Crashes.TrackError(e.Exception);
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed as object, so values that are not an Exception are not
            // reported.
            if (e.ExceptionObject is Exception exception)
            {
                Crashes.TrackError(exception);
            }
        }

        private void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            Crashes.TrackError(e.Exception);
        }

        private void RegisterService()
        {
            //Providers
            Startup.Register<IPhoneExtendService, PhoneExtendService>();
            Startup.Register<IProgressService, ProgressService>();
            Startup.Register<IToastService, ToastService>();
            Startup.Register<IShareService, ShareService>();
            Startup.Register<IScreenShotService, ScreenShotService>();
            Startup.Register<ISnackBarService, SnackBarService>();

            // Comes after every Register call so the built container includes all of them.
            Startup.BuildContainer();
        }
    }
}
