using System;
using System.Globalization;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Route state colour chosen by substring; the checks all run in turn and the last match wins.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class StateRoutsColorConverter : ValueConverter<string, Xamarin.Forms.Color>
    {
        public override Xamarin.Forms.Color Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // No match, or null, leaves the default Color.
            var result = new Xamarin.Forms.Color();
            if (value != null)
            {
                if (value.Contains("ASSIGN"))
                {
                    result = (Color)Xamarin.Forms.Application.Current.Resources["colorStateRouteAssigned"];
                }

                // "ON" also matches any state whose text contains those letters, so the checks
                // below must stay after it to take precedence.
                if (value.Contains("ON"))
                {
                    result = (Color)Xamarin.Forms.Application.Current.Resources["colorStateOnRoute"];
                }

                if (value.Contains("ARRIVED"))
                {
                    result = (Color)Xamarin.Forms.Application.Current.Resources["colorStateArrivedLocation"];
                }

                // "ASSIGNING" also contains "ASSIGN", so this check must stay last to win.
                if (value.Contains("ASSIGNING"))
                {
                    result = (Color)Xamarin.Forms.Application.Current.Resources["colorStateRouteAsigningText"];
                }
            }

            return result;
        }

        public override string ConvertBack(Xamarin.Forms.Color value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
