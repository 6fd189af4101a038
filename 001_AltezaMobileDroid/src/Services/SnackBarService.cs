/*
 * Shows Material snackbars anchored to the activity's content view. A snackbar carries either a
 * plain message or a message with an action button whose tap hands a stored string back to the
 * caller. Every call posts its work to the UI thread, so it may be made from any thread. The
 * overloads without a duration pass 0.
 */
using System;
using Android.Graphics;
using Android.OS;
using Google.Android.Material.Snackbar;
using Alteza.Mobile.Cross.Providers.Snack;

namespace Alteza.Mobile.Droid.Services
{
    public class SnackBarService : ISnackBarService
    {
        #region Show
        public void Show(string message)
        {
            Show(message, 0);
        }

        public void ShowAction(string message, string plate, string actionMessage, Action<string> callback)
        {
            ShowAction(message, plate, actionMessage, callback, 0);
        }
        #endregion

        #region Helpers
        public void Show(string message, double duration)
        {
            // duration is cast to int, which drops any fraction (2750.9 becomes 2750), and that
            // value goes to Snackbar.Make as its length.
            MainActivity.ActivityContext.RunOnUiThread(() =>
            {
                Snackbar.Make(MainActivity.ActivityContext.FindViewById(Android.Resource.Id.Content), message, (int)duration).Show();
            });
        }

        /// <summary>
        /// plate is captured by the action handler and passed to callback when the action is
        /// tapped, so one callback can serve many snackbars.
        /// </summary>
        public void ShowAction(string message, string plate, string actionMessage, Action<string> callback,  double duration)
        {
            MainActivity.ActivityContext.RunOnUiThread(() =>
            {
                Snackbar
                    .Make(MainActivity.ActivityContext.FindViewById(Android.Resource.Id.Content), message, (int)duration)
                    .SetActionTextColor
                    (
                        Color.ParseColor("#FBBC0C")
                    )
                    .SetAction(actionMessage, (v) =>
                    {
                        callback(plate);
                    })
                    .Show();
            });
        }
        #endregion
    }
}
