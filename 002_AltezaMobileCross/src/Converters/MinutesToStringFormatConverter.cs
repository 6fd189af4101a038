using System;
using System.Globalization;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Formats a minute count as days, hours and minutes, e.g. 1530 gives "1 d 1 h 30 min".
    /// </summary>
    public class MinutesToStringFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = string.Empty;
            if (value != null)
            {
                // Parses with the current culture, so a non-numeric value throws here.
                var minutes = double.Parse(value.ToString());
                result = FormatTime(minutes);

                if (string.IsNullOrEmpty(result))
                {
                    // Values under one minute, including zero and negatives, show as "0 m".
                    result = "0 m";
                }
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private string FormatTime(double minutes)
        {
            var result = string.Empty;
            // Leftovers under one minute add nothing, so 120 gives "2 h " with a trailing space.
            if (minutes >= 1)
            {
                // Strictly greater: exactly 1440 falls to the hour branch as "24 h ", and exactly
                // 60 shows "60 min".
                if (minutes > 1440)
                {
                    int day = (int)minutes / 1440;
                    result = day.ToString() + " d ";
                    result += FormatTime(minutes % 1440);
                }
                else if (minutes > 60)
                {
                    var hour = (int)minutes / 60;
                    result = hour.ToString() + " h ";
                    result += FormatTime(minutes % 60);
                }
                else
                {
                    result += ((int)minutes) + " min";
                }
            }

            return result;
        }
    }
}
