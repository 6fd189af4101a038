using System;
using System.Globalization;
using Xamarin.Forms;
using Alteza.Mobile.Cross.Resources;
using Alteza.Mobile.Model.Enumerations;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Localized label for a vehicle state.
    /// </summary>
    public class StateVehicleToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                var state = (VehicleState)value;
                switch (state)
                {
                    case VehicleState.NoSignal:
                        return AppResources.ResourceManager.GetString("strNoSignal");
                    case VehicleState.Off:
                        return AppResources.ResourceManager.GetString("strOff");
                    case VehicleState.Movement:
                        return AppResources.ResourceManager.GetString("strMovement");
                    case VehicleState.Stopped:
                        return AppResources.ResourceManager.GetString("strStopped");
                    // Any state not listed here is labeled as movement.
                    default:
                        return AppResources.ResourceManager.GetString("strMovement");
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
