/*
 * A Xamarin.Forms view whose layout is defined in XAML and compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SafetyRouteDetailView : ContentView
    {
        public SafetyRouteDetailView()
        {
            // Builds the XAML layout, so named elements are not usable before this call.
            InitializeComponent();
        }
    }
}
