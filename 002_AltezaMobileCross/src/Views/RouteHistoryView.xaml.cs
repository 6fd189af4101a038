/*
 * Backs a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{ 
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RouteHistoryView : ContentPage
    {
        public RouteHistoryView()
        {
            // Builds the page's controls from its XAML.
            InitializeComponent();
        }
    }
}
