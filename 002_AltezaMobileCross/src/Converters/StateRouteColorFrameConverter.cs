using System;
using System.Globalization;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Frame colour counterpart of StateRoutsColorConverter, using the same last-match-wins order
    /// of checks.
    /// </summary>
    public class StateRouteColorFrameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Xamarin.Forms.Color result = new Xamarin.Forms.Color();
            if (value != null)
            {
                if (value.ToString().Contains("ASSIGN"))
                {
                    result = (Color)Xamarin.Forms.Application.Current.Resources["colorStateRouteAssignedFrame"];
                }

                if (value.ToString().Contains("ON"))
                {
                    result = (Color)Xamarin.Forms.Application.Current.Resources["colorStateOnRouteFrame"];
                }

                if (value.ToString().Contains("ARRIVED"))
                {
                    result = (Color)Xamarin.Forms.Application.Current.Resources["colorStateArrivedLocationFrame"];
                }

                // Must stay after the "ASSIGN" check, since "ASSIGNING" contains it.
                if (value.ToString().Contains("ASSIGNING"))
                {
                    result = (Color)Xamarin.Forms.Application.Current.Resources["colorStateRouteAsigningFrame"];
                }
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
