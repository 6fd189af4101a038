/*
 * Xamarin.Forms content view whose layout is defined in XAML and compiled at build time.
 */
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MapLayerView : ContentView
    {
        public MapLayerView()
        {
            // Builds the child controls defined in the XAML markup.
            InitializeComponent();
        }
    }
}
