using System;
using System.Globalization;
using Alteza.Mobile.Model.Enumerations;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// List icon for a vehicle state; the parameter "Route" swaps the Off and Stopped icons for a
    /// shared stop icon.
    /// </summary>
    public class StateToListImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // The cast throws when the value is not a VehicleState.
                var state = (VehicleState)value;
                switch (state)
                {
                    case VehicleState.NoSignal:
                        return ImageSource.FromFile("no_signal_list.png");
                    case VehicleState.Off:
                        if (System.Convert.ToString(parameter) == "Route")
                        {
                            return ImageSource.FromFile("stop.png");
                        }

                        return ImageSource.FromFile("ignition_off_list.png");
                    case VehicleState.Movement:
                        return ImageSource.FromFile("on_movement_list.png");
                    case VehicleState.Stopped:
                        if (System.Convert.ToString(parameter) == "Route")
                        {
                            return ImageSource.FromFile("stop.png");
                        }

                        return ImageSource.FromFile("idle_list.png");

                    case VehicleState.Start:
                        return ImageSource.FromFile("start.png");

                    case VehicleState.End:
                        return ImageSource.FromFile("end.png");

                    case VehicleState.None:
                        return ImageSource.FromFile("ic_no_report.png");
                    // States not listed here fall back to the idle icon.
                    default:
                        return ImageSource.FromFile("idle_list.png");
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
