/*
 * A popup page whose content is declared in XAML, compiled at build time; the constructor only
 * loads that markup.
 */
using Rg.Plugins.Popup.Services;
using Alteza.Mobile.Cross.ViewModels;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SafetyRouteValidationPopupView : Rg.Plugins.Popup.Pages.PopupPage
    {
        public SafetyRouteValidationPopupView()
        {
            // Builds the XAML-declared controls, so none exist before this call.
            InitializeComponent();
        }
    }
}
