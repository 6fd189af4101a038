/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views.SafetyRoute
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SafetyRouteChooseLocationView : ContentPage
    {
        public SafetyRouteChooseLocationView()
        {
            // Builds the controls declared in the paired XAML file.
            InitializeComponent();
        }
    }
}
