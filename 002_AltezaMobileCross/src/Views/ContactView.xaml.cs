/*
 * Xamarin.Forms page whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactView : ContentPage
    {
        public ContactView()
        {
            // Builds the XAML layout; its named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
