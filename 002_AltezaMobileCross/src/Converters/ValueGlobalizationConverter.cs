using System;
using System.Globalization;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Money amount as text with the culture's group separators, e.g. 1500000 as "$1,500,000";
    /// cents show only when the amount has them.
    /// </summary>
    public class ValueGlobalizationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            var amount = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            return "$" + amount.ToString(amount % 1 == 0 ? "N0" : "N2", culture ?? CultureInfo.CurrentCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
