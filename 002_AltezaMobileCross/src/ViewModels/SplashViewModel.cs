using System;
using System.Globalization;
using System.Threading.Tasks;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Services.Preference;
using Alteza.Mobile.Cross.ViewModels.Interfaces;

namespace Alteza.Mobile.Cross.ViewModels
{
    /// <summary>
    /// Launch screen that checks for a newer version, then routes to home or to login.
    /// </summary>
    public class SplashViewModel : ViewModelBase, IEventPage
    {
        private readonly IPreferenceService preferenceService;

        #region constructor

        public SplashViewModel(IPreferenceService preferenceService)
        {
            this.preferenceService = preferenceService;
        }
        #endregion

        #region methods

        public async Task OnAppering()
        {
            try
            {
                IsBusy = true;

                //checkear version de app
                await CheckAppVersion();

                //ciclo de carga para la vista
                await Task.Delay(TimeSpan.FromMilliseconds(1000));
            }
            catch (Exception e)
            {
                SendException(e);
            }
            finally
            {
                // The navigation sits in finally, so the app leaves the splash even when the
                // version check throws.
                IsBusy = false;

                //redireccion a las demas vistas
                if (User != null && !User.Security.IsTokenExpired)
                    await NavigationService.NavigateToHome();
                else
                    await NavigationService.NavigateTo<LoginViewModel>();
            }
        }

        private async Task CheckAppVersion()
        {
            string os = PhoneService.GetOS();
            string appLocalVersion = PhoneService.GetVersionBuild();

            if (NetworkService.IsNetworkAvailable)
            {
                string appServerVersion = await preferenceService.GetAppVersion(os);
                // Versions are compared part by part as integers, so "1.10" counts as higher
                // than "1.9"; any text that does not parse throws and ends in SendException.
                if (!String.IsNullOrEmpty(appServerVersion) && CompareVersions(appServerVersion, appLocalVersion) > 0)
                {
                    // Postponing only closes the dialog, and startup carries on either way.
                    if (await DialogService.ShowConfirm(TranslateService.Get("strNewVersionAvailable"), TranslateService.Get("strNewVersion"), TranslateService.Get("strUpdate"), TranslateService.Get("strPostpone")))
                    {
                        if (Android)
                            PhoneService.OpenUri("https://play.google.com/store/apps/details?id=com.example.trackerapp&hl=es");
                        else
                            PhoneService.OpenUri("https://itunes.apple.com/co/app/trackerapp/id000000000?mt=8");
                    }
                }
            }
            else
            {
                ToastService.ShortAlert(TranslateService.Get("strOffline"));
            }
        }

        private static int CompareVersions(string a, string b)
        {
            string[] x = a.Split('.');
            string[] y = b.Split('.');
            for (int i = 0; i < Math.Max(x.Length, y.Length); i++)
            {
                int p = i < x.Length ? int.Parse(x[i], CultureInfo.InvariantCulture) : 0;
                int q = i < y.Length ? int.Parse(y[i], CultureInfo.InvariantCulture) : 0;
                if (p != q)
                    return p.CompareTo(q);
            }
            return 0;
        }
        #endregion
    }
}
