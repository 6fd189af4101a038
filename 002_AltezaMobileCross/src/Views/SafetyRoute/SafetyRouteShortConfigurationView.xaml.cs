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
            InitializeComponent();
        }
        private void Switch_Toggled(object sender, ToggledEventArgs e)
        {
            // Does nothing while BindingContext is null or another type.
            if (BindingContext is SafetyRouteShortConfigurationViewModel vm)
            {
                // Runs on every toggle, on or off; e.Value is not passed.
                vm.DisableNotificationCmd();
            }
        }
    }
}
