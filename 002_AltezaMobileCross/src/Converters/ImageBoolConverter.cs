using System;
using System.Globalization;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Password eye icon: true shows the "view" image, false the "hide" image.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ImageBoolConverter : ValueConverter<bool, string>
    {
        public override string Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value)
            {
                return "ic_view_pass.png";
            }
            else
            {
                return "ic_hide_pass.png";
            }
        }

        public override bool ConvertBack(string value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
