using System;
using System.Globalization;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Helpers
{
    /// <summary>
    /// Shows the text of a resource key: the converter parameter when one is given, else the bound
    /// value.
    /// </summary>
    public class TranslateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new TranslateExtension { Text = (parameter ?? value)?.ToString() }.ProvideValue(null);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
