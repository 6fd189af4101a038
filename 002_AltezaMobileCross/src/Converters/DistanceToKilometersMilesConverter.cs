using System;
using System.Globalization;
using Alteza.Mobile.Cross.ViewModels.Base;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Shows a distance in kilometres or miles, following the user's unit preference.
    /// </summary>
    public class DistanceToKilometersMilesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string valueChange = string.Empty;
            if (value != null)
            {
                try
                {
                    // An empty string skips conversion and is echoed as it came.
                    if (!string.IsNullOrEmpty(value.ToString()))
                    {
                        var preferences = SharedData.Preferences;
                        // Commas become dots and parsing uses en-US, so "12,5" and "12.5" both
                        // read as 12.5 whatever the device culture.
                        var val = System.Convert.ToDouble(value.ToString().Replace(",", "."), new CultureInfo("en-US"));
                        // An empty unit text falls back to kilometres; any other text lacking
                        // "kil" or "mil" leaves the result empty.
                        if (string.IsNullOrEmpty(preferences.UnitMeasure.ValueText) || preferences.UnitMeasure.ValueText.ToLower().Contains("kil"))
                        {
                            valueChange = val.ToString("F", new CultureInfo("en-US")) + " km";
                        }
                        else if (preferences.UnitMeasure.ValueText.ToLower().Contains("mil"))
                        {
                            valueChange = ConvertKilometersToMiles(val) + " " + Resources.AppResources.strMiles;
                        }
                    }
                    else
                    {
                        valueChange = value.ToString();
                    }
                }
                catch
                {
                    valueChange = value.ToString();
                }
            }

            return valueChange;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Fixed two decimals in en-US; 10 km gives "6.21".
        /// </summary>
        public static string ConvertKilometersToMiles(double kilometers)
        {
            return (kilometers * 0.621371192).ToString("F", new CultureInfo("en-US"));
        }

        public static string ConvertMilesToKilometers(double miles)
        {
            return (miles * 1.609344).ToString("F", new CultureInfo("en-US"));
        }
    }
}
