/*
 * Code-behind for a Xamarin.Forms view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SafetyRouteContactView : Xamarin.Forms.ContentView
    {
        public SafetyRouteContactView()
        {
            // Builds the XAML-declared children; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
