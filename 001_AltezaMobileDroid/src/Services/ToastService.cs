/*
 * Shows the given text as an Android toast, long or short, through the application context; each
 * call builds a new toast and shows it at once.
 */
using Android.App;
using Android.Widget;
using Alteza.Mobile.Cross.Providers.Toast;

namespace Alteza.Mobile.Droid.Services
{
    /// <summary>
    /// Android toasts over the application context.
    /// </summary>
    public class ToastService : IToastService
    {
        public void LongAlert(string message)
        {
            Toast.MakeText(Application.Context, message, ToastLength.Long).Show();
        }

        public void ShortAlert(string message)
        {
            Toast.MakeText(Application.Context, message, ToastLength.Short).Show();
        }
    }
}
