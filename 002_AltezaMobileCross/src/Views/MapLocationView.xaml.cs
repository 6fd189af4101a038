/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time; the constructor only
 * builds the page from that markup.
 */
namespace Alteza.Mobile.Cross.Views {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Microsoft.AppCenter.Analytics;
    using Alteza.Mobile.Cross;
    using Alteza.Mobile.Cross.Controls.Views;
    using Alteza.Mobile.Cross.Helpers;
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class MapLocationView : global::Xamarin.Forms.ContentPage {

        public MapLocationView() {
            // Creates the XAML-declared elements, so any code touching named elements must come
            // after this call.
            this.InitializeComponent();
        }
    }
}
