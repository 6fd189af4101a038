/*
 * Reusable Xamarin.Forms content view whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ErrorView : ContentView
    {
        public ErrorView()
        {
            // Builds the elements declared in the paired XAML before any of them can be used.
            InitializeComponent();
        }
    }
}
