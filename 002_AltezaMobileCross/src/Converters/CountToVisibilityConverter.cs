using System;
using System.Globalization;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Binds a count to a visibility flag; any non-null converter parameter inverts the result, so
    /// a count of zero shows the element.
    /// </summary>
    public class CountToVisibilityConverter : ValueConverter<int, bool>
    {
        public override bool Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter == null)
            {
                // Visible only for a positive count.
                return System.Convert.ToInt32(value) > 0;
            }
            else
            {
                // Inverted case: visible for zero or a negative count.
                return System.Convert.ToInt32(value) <= 0;
            }
        }

        public override int ConvertBack(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
