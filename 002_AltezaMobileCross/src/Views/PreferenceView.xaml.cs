/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreferenceView : ContentPage
    {
        public PreferenceView()
        {
            // Builds the XAML-declared controls before anything can use them.
            InitializeComponent();
        }
    }
}
