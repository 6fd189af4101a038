/*
 * Code-behind for a Xamarin.Forms content view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WithOutServiceView : ContentView
    {
        public WithOutServiceView()
        {
            // Builds the XAML-defined children; they are unavailable before this call.
            this.InitializeComponent();
        }
    }
}
