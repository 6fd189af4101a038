/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Alteza.Mobile.Cross.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentMethodsView : ContentPage
    {
        public PaymentMethodsView()
        {
            // Builds the XAML-declared controls, so any setup code added here must come after this
            // call.
            InitializeComponent();
        }
    }
}
