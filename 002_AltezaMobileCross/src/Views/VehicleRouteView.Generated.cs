using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VehicleRouteView : ContentPage
    {
        private ContentPage vehiclesDailyRoute;
        private Grid grdPhone;

        public VehicleRouteView()
        {
            InitializeComponent();

            // Bottom padding differs by platform; any other platform keeps the default padding,
            // since the default case sets nothing.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    this.Padding = new Thickness(0, 0, 0, 10);
                    break;
                case Device.Android:
                    this.Padding = new Thickness(0, 0, 0, 30);
                    break;
                default:
                    break;
            }
        }

        private void __InitComponentRuntime()
        {
            // Loading the markup must come before the lookups, because FindByName only finds
            // elements that the markup has already created.
            this.LoadFromXaml(typeof(VehicleRouteView));
            // This returns null when the markup has no element with this name.
            vehiclesDailyRoute = this.FindByName<ContentPage>("vehiclesDailyRoute");
            grdPhone = this.FindByName<Grid>("grdPhone");
        }

        private sealed class RouteTemplateContext
        {
            // Fields
            internal object[] parentValues;
            internal VehicleRouteView root;
        }
    }
}
