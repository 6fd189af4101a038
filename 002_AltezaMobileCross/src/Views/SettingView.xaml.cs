using Alteza.Mobile.Cross.Views.SafetyRoute;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SettingView : ContentPage
	{
        public SettingView ()
		{
			// Builds the XAML tree, including the "setting" name that list cells use to reach the
			// page model's GoToNavigateCommand.
			InitializeComponent ();
            Navegar();

        }

        void Navegar()
        {
        }
        void buttonNavegar(object sender, EventArgs e)
        {
            // PushAsync needs this page to be hosted inside a NavigationPage.
            Navigation.PushAsync(new SafetyRouteSearchPlaceView());
        }
    }
}
