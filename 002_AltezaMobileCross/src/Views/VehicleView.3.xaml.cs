using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Alteza.Mobile.Cross.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VehicleView : ContentPage {
    }
}
