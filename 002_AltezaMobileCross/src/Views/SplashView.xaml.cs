using Alteza.Mobile.Cross.ViewModels.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    /// <summary>
    /// First page of the app: while it shows, its view model checks the version and then opens
    /// home or login.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SplashView : ContentPage
    {
        public SplashView()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            if (BindingContext is IEventPage eventPage)
                await eventPage.OnAppering();
        }
    }
}
