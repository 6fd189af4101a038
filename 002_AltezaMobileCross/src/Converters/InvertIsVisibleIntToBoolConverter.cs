using System;
using System.Globalization;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Visible only for values of 1 or less; the mirror of IsVisibleIntToBoolConverter.
    /// </summary>
    public class InvertIsVisibleIntToBoolConverter : ValueConverter<short, bool>
    {
        public override bool Convert(short value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value > 1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public override short ConvertBack(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
