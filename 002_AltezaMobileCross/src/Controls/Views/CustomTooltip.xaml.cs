/*
 * Code-behind for a XAML content view that only loads its compiled markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomTooltip : ContentView
    {
        public CustomTooltip()
        {
            // Builds the XAML-declared children; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
