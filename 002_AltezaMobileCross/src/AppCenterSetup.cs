using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross
{
    /// <summary>
    /// Static class with appcenter initialization
    /// </summary>
    public static class AppCenterSetup
    {
        private const string Android = "<android-app-secret>";
        private const string iOS = "<ios-app-secret>";

        /// <summary>
        /// Initialize Instrumentation tools
        /// Analytics, crashes
        /// </summary>
        /// <returns>Task</returns>
        public static Task StartAppCenter()
        {

            // One App Center secret string carries both platforms as "android=...;ios=...". The
            // SDK uses only the entry for the platform it runs on. Analytics and Crashes begin
            // collecting from this call on.
            AppCenter.Start($"android={Android};" +
                  $"ios={iOS}",
                  typeof(Analytics), typeof(Crashes));

            // AlwaysSend uploads stored crash reports without asking the user first, so no
            // confirmation dialog is needed for crash reporting.
            Crashes.NotifyUserConfirmation(UserConfirmation.AlwaysSend);
            return Task.CompletedTask;
        }
    }
}
