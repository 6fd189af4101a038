/*
 * Code-behind for a Xamarin.Forms page whose layout comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgotPasswordView : ContentPage
    {
        public ForgotPasswordView()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
