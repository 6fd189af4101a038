using System;
using System.Globalization;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Preserve keeps the members from being stripped by the linker, since only bindings reach
    /// them.
    /// </summary>
    [Preserve(AllMembers = true)]
    internal class ExpandImageConverter : IValueConverter
    {
        /// <summary>
        /// Chooses the expand arrow image: true gives "expand_up", false "expand_down", and a
        /// non-bool gives an empty string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = string.Empty;
            if (value is bool)
            {
                var boolValue = (bool)value;
                result = boolValue ? "expand_up" : "expand_down";
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
