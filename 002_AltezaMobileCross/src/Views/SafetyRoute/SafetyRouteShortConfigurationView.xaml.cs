/*
 * Sets up a Xamarin.Forms page whose notifications list gets a row template linked back to the
 * page, and hands switch toggles to its view model.
 */
using Alteza.Mobile.Cross.ViewModels.SafetyRoute;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views.SafetyRoute
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SafetyRouteShortConfigurationView : ContentPage
    {
        public SafetyRouteShortConfigurationView()
        {
            // Must run before the template assignment, since it creates lstNotifications from the
            // XAML.
            InitializeComponent();
            // The notification row is built by NotificationRowTemplate, which looks resources up
            // from the page outward.
            lstNotifications.ItemTemplate = new DataTemplate(new NotificationRowTemplate { root = this, parentValues = new object[] { this } }.LoadDataTemplate);
        }

        private sealed partial class NotificationRowTemplate
        {
            internal SafetyRouteShortConfigurationView root;
            internal object[] parentValues;
        }

        private void Switch_Toggled(object sender, ToggledEventArgs e)
        {
            // If the binding context is null or another type, the toggle is ignored; e.Value is
            // never checked, so both directions call the same method.
            if (BindingContext is SafetyRouteShortConfigurationViewModel vm)
            {
                vm.DisableNotificationCmd();
            }
        }
    }
}
