/*
 * Defines a Xamarin.Forms content page whose layout comes from its XAML, compiled at build time.
 */
using Alteza.Mobile.Cross.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LoginView : ContentPage
    {
        public LoginView()
        {
            // Creates the controls declared in the XAML, so named elements stay null until it
            // runs.
            InitializeComponent();
        }
    }
}
