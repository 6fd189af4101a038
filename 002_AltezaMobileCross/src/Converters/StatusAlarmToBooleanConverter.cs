using System;
using System.Globalization;
using Alteza.Mobile.Model.Enumerations;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// True only when the value is an AlarmStatus equal to OnService.
    /// </summary>
    public class StatusAlarmToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = false;
            if (value is AlarmStatus)
            {
                var status = (AlarmStatus)value;
                result = status == AlarmStatus.OnService;
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
