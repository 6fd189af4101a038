using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Alteza.Mobile.Cross.Views {
    public partial class VehicleView : ContentPage {
    }
}
