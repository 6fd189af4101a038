using Alteza.Mobile.Cross.Providers.Navigation;
using Alteza.Mobile.Cross.ViewModels;
using Alteza.Mobile.Cross.ViewModels.Interfaces;
using System;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MapView : ContentView
    {
        /// <summary>
        /// Looked up once in the constructor; Map_PinClicked reads its current page to find which
        /// screen gets the tap.
        /// </summary>
        internal INavigationService NavigationService { get; }
        public MapView()
        {
            InitializeComponent();

            NavigationService = Startup.Resolve<INavigationService>();
        }

        /// <summary>
        /// Hands the map to its view model, which reads the camera and takes snapshots through it.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext is IMapControl mapControl)
            {
                mapControl.Map = map;
            }
        }

        /// <summary>
        /// Handler for the templated pins; the label goes to HomeViewModel.CurrentViewModel only
        /// when it implements IMapEventPin, otherwise the tap is ignored.
        /// </summary>
        private async void Pin_Clicked(object sender, EventArgs e)
        {
            if (sender is Pin pin && HomeViewModel.CurrentViewModel is IMapEventPin mapEventPin)
            {
                await mapEventPin.PinClicked(pin.Label);
            }
        }

        /// <summary>
        /// Map-level handler; here the receiver is the binding context of the current page's
        /// current page, not HomeViewModel.
        /// </summary>
        private async void Map_PinClicked(object sender, PinClickedEventArgs e)
        {
            if (NavigationService.CurrentPage.CurrentPage.BindingContext is IMapEventPin mapEventPin)
            {
                await mapEventPin.PinClicked(e.Pin.Label);
            }
        }
    }
}
