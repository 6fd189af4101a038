using Alteza.Mobile.Cross.Providers.Notification;
using Alteza.Mobile.Cross.Providers.Navigation;
using Alteza.Mobile.Cross.Services.BoundedContext;
using Alteza.Mobile.Cross.ViewModels;
using Alteza.Mobile.Cross.ViewModels.Base;
using Alteza.Mobile.Cross.ViewModels.Interfaces;
using Microsoft.AppCenter.Crashes;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;

namespace Alteza.Mobile.Cross
{
    public partial class App : Application
    {
        private readonly INavigationService navigationService;
        private readonly IUserService userService;

        public App()
        {
            InitializeComponent();
            navigationService = Startup.Resolve<INavigationService>();
            userService = Startup.Resolve<IUserService>();

            // Unsubscribing first keeps a re-created App from adding a second handler, so each
            // notification is handled once.
            CrossNotification.UnSubscribe();
            CrossNotification.Subscribe();
        }

        protected override void OnResume()
        {
            base.OnResume();

            BeginInvokeOnMainThread();
        }

        protected override async void OnStart()
        {
            base.OnStart();

            try
            {
                BeginInvokeOnMainThread();

                await AppCenterSetup.StartAppCenter();

                // A notification that opened the app is left to route itself; navigating to the
                // splash screen here would replace that page.
                if (CrossNotification.Notification == null)
                {
                    await InitNavigation();
                }
                // Cleared whether or not it was set, so a notification only skips the splash
                // screen for the launch it opened; a later start without one navigates normally.
                CrossNotification.Notification = null;
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
            }
        }

        private void BeginInvokeOnMainThread()
        {
            // Queued rather than awaited, so OnStart continues to AppCenter setup and navigation
            // before the refresh runs. Exceptions are caught inside the delegate because nothing
            // awaits it.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // Runs only for a signed-in user with at least one role; Roles itself is
                    // assumed non-null.
                    if (SharedData.User != null && SharedData.User.Security != null &&
                    SharedData.User.Security.Roles.Any())
                    {
                        var viewModel = Startup.Resolve<LoginViewModel>();
                        await viewModel.RefreshToken(SharedData.User.Security);
                        await viewModel.LoadMenuItems(SharedData.User.CountryId, SharedData.User.Security.Roles);
                        // Permissions are checked after the menu reloads, and only when the
                        // current page implements ITabbedController.
                        await ValidatePermissions();
                        await userService.SaveSessionUser(SharedData.User.Security.UserName);
                    }
                }
                catch (Exception e)
                {
                    Crashes.TrackError(e);
                }
            });
        }

        private async Task InitNavigation()
        {
            await navigationService.NavigateTo<SplashViewModel>();
        }

        private async Task ValidatePermissions()
        {
            if (Application.Current.MainPage is NavigationPage navigationPage)
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    navigationPage.BarTextColor = Color.White;
                }
                if (navigationPage.CurrentPage is ITabbedController viewModel)
                {
                    await viewModel.ValidatePermissions();
                }
            }
        }
    }
}
