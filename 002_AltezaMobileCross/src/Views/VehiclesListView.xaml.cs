/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VehiclesListView : ContentPage
    {
        public VehiclesListView()
        {
            // Builds the XAML-declared controls; they don't exist before this call.
            InitializeComponent();
        }
    }
}
