using System;
using System.Globalization;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Cuts text to the parameter length and adds "..."; the parameter must be an integer string.
    /// </summary>
    internal class StringSubstringConverter : ValueConverter<string, string>
    {
        public override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            int length = int.Parse(parameter.ToString());

            // A string exactly at the limit still gets "...", e.g. "abcde" with 5 gives
            // "abcde...".
            if (value.Length >= length)
            {
                return value.Substring(0, length) + "...";
            }

            return value;
        }

        public override string ConvertBack(string value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
