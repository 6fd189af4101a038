/*
 * A Xamarin.Forms content view whose layout is compiled from XAML at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WithOutConnectionView : ContentView
    {
        public WithOutConnectionView()
        {
            // Builds the elements declared in the XAML before anything uses them.
            InitializeComponent();
        }
    }
}
