using Android.App;
using Alteza.Mobile.Cross.Providers.Progress;

namespace Alteza.Mobile.Droid.Services
{
    /// <summary>
    /// One modal progress dialog for the whole app (each resolve gets a new service); a new message
    /// replaces the one shown.
    /// </summary>
    public class ProgressService : IProgressService
    {
        private static ProgressDialog progressDialog;

        public void HideProgressDialog(bool animated = true)
        {
            MainActivity.ActivityContext.RunOnUiThread(() =>
            {
                progressDialog?.Dismiss();
                progressDialog = null;
            });
        }

        public void ShowProgressDialog(string message)
        {
            MainActivity.ActivityContext.RunOnUiThread(() =>
            {
                progressDialog?.Dismiss();
                progressDialog = new ProgressDialog(MainActivity.ActivityContext);
                progressDialog.SetMessage(message);
                progressDialog.SetCancelable(false);
                progressDialog.Show();
            });
        }
    }
}
