/*
 * Code-behind for a Xamarin.Forms page whose layout comes from build-time compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommandLocationView : ContentPage
    {
        public CommandLocationView()
        {
            // Builds the XAML controls, so named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
