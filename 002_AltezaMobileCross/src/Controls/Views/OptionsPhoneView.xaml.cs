/*
 * Code-behind for a Xamarin.Forms view whose layout lives entirely in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OptionsPhoneView : ContentView
    {
        public OptionsPhoneView()
        {
            // Builds the child elements declared in the XAML markup.
            InitializeComponent();
        }
    }
}
