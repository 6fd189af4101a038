using System;
using System.Globalization;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Unread items are shown bold and read items plain.
    /// </summary>
    public class IsReadFontTextConverter : ValueConverter<bool, FontAttributes>
    {
        public override FontAttributes Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value)
            {
                return FontAttributes.None;
            }
            else
            {
                return FontAttributes.Bold;
            }
        }

        public override bool ConvertBack(FontAttributes value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
