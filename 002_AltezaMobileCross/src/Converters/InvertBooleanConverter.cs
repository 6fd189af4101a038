using System;
using System.Globalization;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Negates a bool both ways, so it suits two-way bindings.
    /// </summary>
    public class InvertBooleanConverter : ValueConverter<bool, bool>
    {
        public override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return !value;
        }

        public override bool ConvertBack(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return !value;
        }
    }
}
