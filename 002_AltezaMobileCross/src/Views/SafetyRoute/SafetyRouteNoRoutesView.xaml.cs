/*
 * A popup page for the Rg.Plugins.Popup library, with all of its layout defined in compiled XAML.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Alteza.Mobile.Cross.ViewModels.SafetyRoute;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views.SafetyRoute
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SafetyRouteNoRoutesView : PopupPage
    {
        public SafetyRouteNoRoutesView()
        {
            // Creates the controls declared in the XAML, so any code added later must come after
            // this call.
            InitializeComponent();
        }
    }
}
