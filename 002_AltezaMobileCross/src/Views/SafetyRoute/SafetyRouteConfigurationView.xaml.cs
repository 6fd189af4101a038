/*
 * Code-behind for a XAML page that is compiled at build time and loads its markup on construction.
 */
using Alteza.Mobile.Cross.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views.SafetyRoute
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SafetyRouteConfigurationView : ContentPage
    {
        public SafetyRouteConfigurationView()
        {
            // Builds the controls declared in XAML; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
