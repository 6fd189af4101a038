using System;
using System.Globalization;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Badge background by read state; the resource keys must exist in the app resources, or the
    /// lookup throws.
    /// </summary>
    public class IsReadFontBackGroundConverter : ValueConverter<bool, Xamarin.Forms.Color>
    {
        public override Xamarin.Forms.Color Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            // Note that false (unread) takes the "Read" key and true the "NoRead" key.
            if (!value)
            {
                return (Color)Xamarin.Forms.Application.Current.Resources["colorBackgroundBadgeReadGroup"];
            }
            else
            {
                return (Color)Xamarin.Forms.Application.Current.Resources["colorBackgroundBadgeNoReadGroup"];
            }
        }

        public override bool ConvertBack(Xamarin.Forms.Color value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
