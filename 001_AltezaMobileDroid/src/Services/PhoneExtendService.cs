/*
 * Android phone helper that opens the dialer with a number, opens location or app settings, opens
 * a map app at given coordinates, and reads the device's Android ID. Each action goes through the
 * activity in MainActivity.ActivityContext: Dial and LaunchMapApp return early when it is null,
 * while GetIdentifier and GoToSettings use it directly. Dial starts its intent only after
 * IsIntentAvailable accepts it.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.Provider;
using Android.Telephony;
using Alteza.Mobile.Cross.Providers.Phone;

namespace Alteza.Mobile.Droid.Services
{
    public class PhoneExtendService : IPhoneExtendService
    {
        public bool CanSend
        {
            // Fixed at true on this platform.
            get { return true; }
        }

        public bool Dial(string number)
        {
            Activity ctx = MainActivity.ActivityContext;
            if (ctx == null)
                return false;

            // ActionDial opens the dialer prefilled and does not place the call; encoding keeps
            // characters such as spaces or # intact inside the tel: URI.
            var intent = new Intent(
                Intent.ActionDial,
                Uri.Parse("tel:" + Uri.Encode(number)));

            if (IsIntentAvailable(ctx, intent))
            {
                ctx.StartActivity(intent);
                return true;
            }

            return false;
        }

        public string GetIdentifier()
        {
            return Settings.Secure.GetString(MainActivity.ActivityContext.ContentResolver, Settings.Secure.AndroidId);
        }

        public void GoToSettings(bool isLocationSettings)
        {
            Activity ctx = MainActivity.ActivityContext;

            if (isLocationSettings)
                ctx.StartActivity(new Intent(Android.Provider.Settings.ActionLocationSourceSettings));
            else
                ctx.StartActivity(new Intent(Android.Provider.Settings.ActionApplicationSettings));
        }

        static bool IsIntentAvailable(Context context, Intent intent)
        {
            var packageManager = context.PackageManager;
            // True as soon as any service or activity on the device resolves the intent.
            bool existCapability =
                packageManager.QueryIntentServices(intent, 0).Any() ||
                packageManager.QueryIntentActivities(intent, 0).Any();

            // also check if is phone enabled on test device
            if (!existCapability && TelephonyManager.FromContext(context).PhoneType != PhoneType.None)
                existCapability = true;

            return existCapability;
        }

        public void LaunchMapApp(string address, double Latitude, double Longitude, string tittle, string cancel)
        {
            // ToString follows the current culture, so in a comma-decimal locale 40,5 becomes
            // 40.5, keeping the geo URI as latitude,longitude.
            var location = $"{Latitude.ToString().Replace(",", ".")},{Longitude.ToString().Replace(",", ".")}";
            // The query repeats the coordinates and adds the address in parentheses as the pin's
            // label.
            var url = "geo:"+ location +"?q=" + location + " (" + address + ")";

            Activity ctx = MainActivity.ActivityContext;
            if (ctx == null)
                return;

            var uri = Android.Net.Uri.Parse(url);
            var intent = new Intent(Intent.ActionView, uri);
            ctx.StartActivity(intent);
        }
    }
}
