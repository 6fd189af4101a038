using System;
using System.Globalization;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Visible only when the string is null or empty, the opposite of
    /// StringEmptyVisibilityConverter.
    /// </summary>
    [Preserve(AllMembers = true)]
    internal class InvertStringEmptyVisibilityConverter : ValueConverter<string, bool>
    {
        public override bool Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty(value);
        }

        public override string ConvertBack(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
