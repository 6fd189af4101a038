using System;
using System.Globalization;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Chooses the enabled or disabled pay button style from app resources; anything but true gets
    /// the disabled style.
    /// </summary>
    public class PayButtonStyleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = "PayButtonDisable";
            if (value is bool)
            {
                var boolValue = (bool)value;
                result = boolValue ? "PayButton" : "PayButtonDisable";
            }

            return Xamarin.Forms.Application.Current.Resources[result];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
