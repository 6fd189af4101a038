using System;
using System.Globalization;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Badge text colour: the red resource when unread, gray when read; both keys must be defined.
    /// </summary>
    public class IsReadTextBadgeGroupConverter : ValueConverter<bool, Xamarin.Forms.Color>
    {
        public override Xamarin.Forms.Color Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!value)
            {
                return (Color)Xamarin.Forms.Application.Current.Resources["colorRedAlteza"];
            }
            else
            {
                return (Color)Xamarin.Forms.Application.Current.Resources["colorGrayText"];
            }
        }

        public override bool ConvertBack(Xamarin.Forms.Color value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
