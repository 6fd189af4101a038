/*
 * Code-behind for a Xamarin.Forms page whose layout comes from XAML compiled at build time.
 */
#pragma warning disable 436
#pragma warning disable 1591

namespace Alteza.Mobile.Cross.Views
{
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class BrowserView : global::Xamarin.Forms.ContentPage
    {
        public BrowserView()
        {
            // Loads the XAML layout; named elements stay null until this call returns, so use them
            // only after it.
            InitializeComponent();
        }
    }
}
#pragma warning restore 1591
#pragma warning restore 436
