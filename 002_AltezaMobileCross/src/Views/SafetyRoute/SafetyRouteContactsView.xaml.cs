/*
 * Xamarin.Forms page whose layout is compiled from XAML; it adds no behavior of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views.SafetyRoute
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SafetyRouteContactsView : ContentPage
    {
        public SafetyRouteContactsView()
        {
            // Builds the XAML-declared controls; named elements are null before this call.
            InitializeComponent();
        }
    }
}
