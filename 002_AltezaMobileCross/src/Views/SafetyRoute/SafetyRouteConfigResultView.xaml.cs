/*
 * A popup page that, on a back-button press, hands control to its bound view model to finish
 * safety mode configuration instead of closing.
 */
namespace Alteza.Mobile.Cross.Views.SafetyRoute {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class SafetyRouteConfigResultView : global::Rg.Plugins.Popup.Pages.PopupPage {
        
        public SafetyRouteConfigResultView() {
            this.InitializeComponent();
        }
        
        /// <summary>
        /// The binding context must be a SafetyRouteConfigResultViewModel, or the cast throws.
        /// </summary>
        protected override bool OnBackButtonPressed() {
            ((global::Alteza.Mobile.Cross.ViewModels.SafetyRoute.SafetyRouteConfigResultViewModel)(this.BindingContext)).FinishSafetyModeConfiguration();
            // Returning true marks the press as handled, so the default back navigation does not
            // run.
            return true;
        }
    }
}
