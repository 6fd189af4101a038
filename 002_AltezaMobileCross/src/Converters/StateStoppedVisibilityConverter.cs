using System;
using System.Globalization;
using Alteza.Mobile.Model.Enumerations;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// True for any state other than Movement; a null value gives false.
    /// </summary>
    public class StateStoppedVisibilityConverter : IValueConverter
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
