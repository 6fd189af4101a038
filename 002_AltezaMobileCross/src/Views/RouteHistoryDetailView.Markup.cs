/*
 * Code-behind for a Xamarin.Forms content page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RouteHistoryDetailView : ContentPage
    {
        public RouteHistoryDetailView()
        {
            InitializeComponent();
        }
    }
}
