/*
 * Code-behind for a reusable XAML content view; its markup is compiled at build time.
 */
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchBarView : ContentView
    {
        public SearchBarView()
        {
            // Builds the elements declared in the XAML; named elements are null before this runs.
            InitializeComponent();
        }
    }
}
