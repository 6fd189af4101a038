using System;
using System.Globalization;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// White expand arrow: true gives the up arrow, false the down arrow, and a non-bool an empty
    /// string.
    /// </summary>
    public class ArrowImageWhiteConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool expanded)
            {
                return expanded ? "expand_up_white" : "expand_down_white";
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
