using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Core.ViewModels.Base.Interfaces;
using Alteza.Mobile.Cross.Providers.Phone;
using Alteza.Mobile.Cross.Providers.Toast;
using Alteza.Mobile.Cross.Services.Analytics;
using Alteza.Mobile.Cross.ViewModels;
using Alteza.Mobile.Cross.ViewModels.Base;
using Alteza.Mobile.Cross.Views;
using Alteza.Mobile.Model.Analytics;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace Alteza.Mobile.Cross.Providers.Navigation;

/// <summary>
/// Locates pages from view-model types by naming convention and reports navigation errors through a
/// toast and analytics rather than throwing.
/// </summary>
public class NavigationService : INavigationService
{
    private readonly IAnalyticsService analyticsService;

    private readonly IPhoneService phoneService;

    private readonly IToastService toastService;

    public NavigationService(IAnalyticsService analyticsService, IToastService toastService)
    {
        this.analyticsService = analyticsService;
        this.toastService = toastService;
        // Resolved from the container instead of injected; it is needed only to fill in exception
        // reports.
        phoneService = Startup.Resolve<IPhoneService>();
    }

    public bool CanGoBack
    {
        get
        {
            var result = false;

            if (Application.Current.MainPage is NavigationPage navigation)
            {
                result = navigation.Navigation.NavigationStack.Count > 1;
            }

            return result;
        }
    }

    public bool CanGoBackModal
    {
        get
        {
            var result = false;

            if (Application.Current.MainPage is NavigationPage navigation)
            {
                result = navigation.Navigation.ModalStack.Count > 0;
            }

            return result;
        }
    }

    public NavigationPage CurrentPage
    {
        get
        {
            return Application.Current.MainPage as NavigationPage;
        }
    }

    public async Task CallActionViewModel(Type type, object parameters)
    {
        try
        {
            // The view model is resolved fresh from the container and initialised only when
            // parameters are given.
            if (Startup.Resolve(type) is IViewModelBase service && parameters != null)
            {
                await service.Initialize(parameters);
            }
        }
        catch (Exception ex)
        {
            toastService.ShortAlert(ex.Message);
            SendException(ex);
        }
    }

    public Task ClearNavigation()
    {
        if (Application.Current.MainPage is NavigationPage HomePage)
        {
            // Removes every page below the top one, leaving only the current page. With 4 pages it
            // removes the pages at index 2, 1, then 0.
            for (var i = HomePage.Navigation.NavigationStack.Count - 1; i > 0; i--)
            {
                var currentPage = HomePage.Navigation.NavigationStack[i - 1];
                HomePage.Navigation.RemovePage(currentPage);
            }
        }

        return Task.CompletedTask;
    }

    public Task GoBack()
    {
        try
        {
            if (Application.Current.MainPage is NavigationPage HomePage)
            {
                // Removing the top page this way does not animate, and with an empty stack the
                // index is -1 and the call throws.
                HomePage.Navigation.RemovePage(HomePage.Navigation.NavigationStack[HomePage.Navigation.NavigationStack.Count - 1]);
            }
        }
        catch (Exception ex)
        {
            toastService.ShortAlert(ex.Message);
            SendException(ex);
        }

        return Task.FromResult(true);
    }

    public Task GoBackModal()
    {
        try
        {
            if (Application.Current.MainPage is NavigationPage HomePage)
            {
                // Not awaited, so errors from the pop are not caught here.
                HomePage.Navigation.PopModalAsync();
            }
        }
        catch (Exception ex)
        {
            toastService.ShortAlert(ex.Message);
            SendException(ex);
        }

        return Task.FromResult(true);
    }

    public async Task GoToBackHome(object parameter, Type type)
    {
        try
        {
            if (Application.Current.MainPage is NavigationPage mainPage)
            {
                // If no HomeView is on the stack, page is null and RemovePage throws, which is
                // reported through the toast.
                var page = mainPage.Navigation.NavigationStack.FirstOrDefault(s => s.GetType() == typeof(HomeView));
                RemovePage(mainPage, page);
                if (page is HomeView homeView && homeView.BindingContext is HomeViewModel vmView)
                {
                    // Only these three view-model types are forwarded to the home tabs; any other
                    // type just clears the stack.
                    switch (type.Name)
                    {
                        case nameof(VehicleViewModel):
                            await vmView.HomeService.VehicleView.Initialize(parameter);
                            break;
                        case nameof(MapLocationViewModel):
                            await vmView.HomeService.MapView.Initialize(parameter);
                            break;
                        case nameof(AlarmViewModel):
                            await vmView.HomeService.AlarmView.Initialize(parameter);
                            break;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            toastService.ShortAlert(ex.Message);
            SendException(ex);
        }
    }

    public Task NavigateModalPage<TViewModel>() where TViewModel : ViewModelBase
    {
        return InternalNavigateToModalAsync(typeof(TViewModel), null);
    }

    public Task NavigateModalPage<TViewModel>(object parameter) where TViewModel : ViewModelBase
    {
        return InternalNavigateToModalAsync(typeof(TViewModel), parameter);
    }

    public async Task NavigateTo<TViewModel>() where TViewModel : ViewModelBase
    {
        try
        {
            await InternalNavigateToAsync(typeof(TViewModel), null);
        }
        catch (Exception ex)
        {
            toastService.ShortAlert(ex.Message);
            SendException(ex);
        }
    }

    public async Task NavigateTo<TViewModel>(object parameter) where TViewModel : ViewModelBase
    {
        try
        {
            await InternalNavigateToAsync(typeof(TViewModel), parameter);
        }
        catch (Exception ex)
        {
            toastService.ShortAlert(ex.Message);
            SendException(ex);
        }
    }

    public Task NavigateToHome()
    {
        try
        {
            Application.Current.MainPage = new NavigationPage(new HomeView());
        }
        catch (Exception ex)
        {
            toastService.ShortAlert(ex.Message);
            SendException(ex);
        }

        return Task.CompletedTask;
    }

    public Task SelectedViewHome(Type type, object parameter = null)
    {
        try
        {
            // Throws when MainPage is not a NavigationPage; the catch reports it.
            if (CurrentPage.RootPage is TabbedPage tabbedpage)
            {
                var page = tabbedpage.Children.FirstOrDefault(s => s.GetType() == type);
                if (page != null)
                {
                    tabbedpage.CurrentPage = page;
                    if (parameter != null)
                    {
                        if (page.BindingContext is IViewModelBase vm)
                        {
                            // Not awaited, so initialisation errors are lost and the method
                            // returns before they can occur.
                            vm.Initialize(parameter);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            toastService.ShortAlert(ex.Message);
            SendException(ex);
        }

        return Task.CompletedTask;
    }

    public void SendException(Exception ex)
    {
        var analytics = new AnalyticsModel()
        {
            UserName = SharedData.User?.Security.UserName,
            Exception = ex,
            Data = new Dictionary<string, string>
            {
                { "Date", DateTime.Now.ToString(CultureInfo.InvariantCulture) },
                { "PhoneModel", phoneService.GetPhoneModel() },
                { "VersionOS", phoneService.GetVersion() },
                { "OS", phoneService.GetOS() },
            }
        };

        analyticsService.SendException(analytics);
    }

    private static void RemovePage(NavigationPage mainPage, Page pageType)
    {
        // Keeps every page of the same type as pageType and removes all others, walking from the
        // top down so removals do not shift the pages still to be visited.
        for (var i = mainPage.Navigation.NavigationStack.Count; i > 0; i--)
        {
            var currentPage = mainPage.Navigation.NavigationStack[i - 1];
            if (currentPage.GetType() != pageType.GetType())
            {
                mainPage.Navigation.RemovePage(currentPage);
            }
        }
    }

    private Page CreatePage(Type viewModelType)
    {
        var pageType = GetPageTypeForViewModel(viewModelType);
        if (pageType == null)
        {
            throw new NotSupportedException($"Cannot locate page type for {viewModelType}");
        }

        return Activator.CreateInstance(pageType) as Page;
    }

    private Type GetPageTypeForViewModel(Type viewModelType)
    {
        // Every "Model" in the full name is removed, e.g. "X.ViewModels.HomeViewModel" becomes
        // "X.Views.HomeView", so namespaces and class names must follow that pattern. The page is
        // looked up in the view model's assembly.
        var viewName = viewModelType.FullName.Replace("Model", string.Empty);
        var viewModelAssemblyName = viewModelType.GetTypeInfo().Assembly.FullName;
        return Type.GetType(string.Format(CultureInfo.InvariantCulture, "{0}, {1}", viewName, viewModelAssemblyName));
    }

    private async Task InternalNavigateToAsync(Type viewModelType, object parameter)
    {
        var page = await Navigate(viewModelType);

        if (page.BindingContext is IViewModelBase viewModel)
        {
            await viewModel.Initialize(parameter);
        }
    }

    private async Task InternalNavigateToModalAsync(Type viewModelType, object parameter)
    {
        try
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                // Short wait on iOS before showing the modal page.
                await Task.Delay(300);
            }

            var page = await NavigateModal(viewModelType);

            // Unlike NavigateTo, a null parameter skips Initialize.
            if (page.BindingContext is IViewModelBase viewModelBase && parameter != null)
            {
                await viewModelBase.Initialize(parameter);
            }
        }
        catch (Exception ex)
        {
            toastService.ShortAlert(ex.Message);
        }
    }

    private bool IsSplashView(NavigationPage currentPage)
    {
        return currentPage.Navigation.NavigationStack.Any(y => y is SplashView);
    }

    private async Task<Page> Navigate(Type viewModelType)
    {
        var page = CreatePage(viewModelType);
        page.BindingContext = Startup.Resolve(viewModelType);
        // While the splash page is on the stack, the new page replaces the whole root, so Back
        // cannot return to splash.
        if (CurrentPage != null && !IsSplashView(CurrentPage))
        {
            CurrentPage.BackgroundColor = Xamarin.Forms.Color.White;
            await CurrentPage.PushAsync(page);
        }
        else
        {
            Application.Current.MainPage = new NavigationPage(page);
        }

        return page;
    }

    private async Task<Page> NavigateModal(Type viewModelType)
    {
        var page = CreatePage(viewModelType);
        NavigationPage.SetHasNavigationBar(page, false);
        page.BindingContext = Startup.Resolve(viewModelType);
        // With no navigation root yet, the start page is set up first so the modal page has
        // something to appear over.
        if (CurrentPage == null)
        {
            await InternalNavigateToAsync(typeof(StartViewModel), null);
        }

        await CurrentPage.Navigation.PushModalAsync(page);

        return page;
    }
}
