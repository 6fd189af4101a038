/*
 * Code-behind for a Xamarin.Forms page whose layout is declared in XAML and compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilterView : ContentPage
    {
        public FilterView()
        {
            // Builds the XAML-declared controls, so it must run before any named element is used.
            InitializeComponent();
        }
    }
}
