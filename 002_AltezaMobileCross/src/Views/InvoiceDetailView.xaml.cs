/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InvoiceDetailView : ContentPage
    {
        public InvoiceDetailView()
        {
            // Builds the controls declared in the XAML; use them only after this call.
            InitializeComponent();
        }
    }
}
