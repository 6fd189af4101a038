/*
 * Content view whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SuspensionNoticeView : ContentView
    {
        public SuspensionNoticeView()
        {
            // Builds the XAML-declared children; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
