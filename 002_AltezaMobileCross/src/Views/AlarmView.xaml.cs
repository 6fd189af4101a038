/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlarmView : ContentPage
    {
        public AlarmView()
        {
            // Builds the XAML-declared controls; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
