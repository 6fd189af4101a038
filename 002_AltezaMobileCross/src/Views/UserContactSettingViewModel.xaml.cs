/*
 * A Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserContactSettingView : ContentPage
    {
        public UserContactSettingView()
        {
            // Builds the XAML-declared controls, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
