using System;
using System.Globalization;
using Alteza.Mobile.Cross.ViewModels.Base;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Shows a speed rounded to a whole number in Kph or Mph, following the user's unit preference.
    /// </summary>
    public class SpeedToKilometersMilesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Without preferences, or with an unknown unit text, the raw value is returned
            // unchanged.
            object valueChange = value;
            if (value != null)
            {
                var preferences = SharedData.Preferences;
                if (preferences != null)
                {
                    if (string.IsNullOrEmpty(preferences.UnitMeasure.ValueText) || preferences.UnitMeasure.ValueText.ToLower().Contains("kil"))
                    {
                        valueChange = Math.Round(double.Parse(value.ToString()), 0).ToString() + " Kph";
                    }
                    else if (preferences.UnitMeasure.ValueText.ToLower().Contains("mil"))
                    {
                        // 100 km/h times 0.62137 rounds to "62 Mph".
                        valueChange = Math.Round(double.Parse(value.ToString()) * 0.62137, 0).ToString() + " Mph";
                    }
                }
            }

            return valueChange;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
