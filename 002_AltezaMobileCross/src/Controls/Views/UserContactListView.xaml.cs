/*
 * Code-behind for a Xamarin.Forms view whose XAML layout is compiled at build time.
 */
namespace Alteza.Mobile.Cross.Controls.Views {

    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class UserContactListView : global::Xamarin.Forms.ContentView {

        public UserContactListView() {
            // Builds the child elements declared in XAML, so use them only after this call.
            InitializeComponent();
        }
    }
}
