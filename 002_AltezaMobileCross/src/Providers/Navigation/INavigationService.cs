/*
 * Declares page navigation in which callers name the target by view-model type, either as a
 * generic argument limited to ViewModelBase or as a Type value.
 */
using System;
using System.Threading.Tasks;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Providers.Navigation
{
    /// <summary>
    /// Navigation between pages, addressed by view-model type.
    /// </summary>
    public interface INavigationService
    {
        bool CanGoBack { get; }
        bool CanGoBackModal { get; }
        NavigationPage CurrentPage { get; }

        Task CallActionViewModel(Type type, object parameters);
        Task ClearNavigation();
        Task GoBack();
        Task GoBackModal();
        /// <summary>
        /// Takes the parameter before the type, the reverse of CallActionViewModel and
        /// SelectedViewHome.
        /// </summary>
        Task GoToBackHome(object parameter, Type type);
        Task NavigateModalPage<TViewModel>() where TViewModel : ViewModelBase;
        Task NavigateModalPage<TViewModel>(object parameter) where TViewModel : ViewModelBase;
        Task NavigateTo<TViewModel>() where TViewModel : ViewModelBase;
        Task NavigateTo<TViewModel>(object parameter) where TViewModel : ViewModelBase;
        Task NavigateToHome();
        Task SelectedViewHome(Type type, object parameter = null);
    }
}
