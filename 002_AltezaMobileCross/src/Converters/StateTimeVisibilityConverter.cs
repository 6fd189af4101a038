using System;
using System.Globalization;
using Alteza.Mobile.Model.Enumerations;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Same rule as StateStoppedVisibilityConverter: visible unless the vehicle is moving.
    /// </summary>
    public class StateTimeVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = false;
            if (value != null)
            {
                result = (VehicleState)value != VehicleState.Movement;
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
