/*
 * Code-behind of a page whose XAML is compiled at build time; it adds no behaviour of its own.
 */
using Autofac;
using Alteza.Mobile.Infrastructure;
using Alteza.Mobile.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommandTurnOffView : ContentPage
    {
        public CommandTurnOffView()
        {
            // Builds the controls declared in the XAML; named elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
