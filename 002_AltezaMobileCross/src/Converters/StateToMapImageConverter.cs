using System;
using System.Globalization;
using Alteza.Mobile.Model.Enumerations;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Map pin icon for a vehicle state, loaded from the platform bundle for the Google Maps pins.
    /// </summary>
    public class StateToMapImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                var state = (VehicleState)value;
                switch (state)
                {
                    case VehicleState.NoSignal:
                        return BitmapDescriptorFactory.FromBundle("no_signal.png");
                    case VehicleState.Off:
                        return BitmapDescriptorFactory.FromBundle("ignition_off.png");
                    case VehicleState.Movement:
                        return BitmapDescriptorFactory.FromBundle("on_movement.png");
                    case VehicleState.Stopped:
                        return BitmapDescriptorFactory.FromBundle("idle.png");
                    // Any state other than the four listed shows the idle pin.
                    default:
                        return BitmapDescriptorFactory.FromBundle("idle.png");
                }
            }
            else
            {
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
