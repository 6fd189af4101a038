using System;
using System.Globalization;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Visible only when the string has content.
    /// </summary>
    [Preserve(AllMembers = true)]
    internal class StringEmptyVisibilityConverter : ValueConverter<string, bool>
    {
        public override bool Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            return !string.IsNullOrEmpty(value);
        }

        public override string ConvertBack(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
