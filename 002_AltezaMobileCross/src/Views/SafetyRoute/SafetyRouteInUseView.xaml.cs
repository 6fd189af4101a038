/*
 * A popup page whose layout comes from its compiled XAML, loaded at construction.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views.SafetyRoute
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SafetyRouteInUseView : PopupPage
    {
        public SafetyRouteInUseView()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
