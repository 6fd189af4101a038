# nullable enable
using System;
using System.Globalization;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Formats seconds as minutes and seconds, e.g. 125 gives "2 m 5 s ".
    /// </summary>
    public class SecondsToStringFormatConverter : ValueConverter<int, string>
    {
        public override string Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = string.Empty;
            result = FormatTime(value);

            if (string.IsNullOrEmpty(result))
            {
                // Zero and negative values show as "0 s".
                result = "0 s";
            }

            return result;
        }

        public override int ConvertBack(string value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private string FormatTime(int seconds)
        {
            var result = string.Empty;
            if (seconds >= 1)
            {
                // Strictly greater: exactly 60 shows "60 s ", while 120 shows "2 m " with no
                // seconds.
                if (seconds > 60)
                {
                    int minutes = seconds / 60;
                    string minutesStr = minutes.ToString() + " m ";
                    int secs = seconds % 60;
                    if (secs != 0)
                    {
                        result = string.Format("{0}{1} s ", minutesStr, secs);
                    }
                    else
                    {
                        result = minutesStr;
                    }
                }
                else
                {
                    result += seconds.ToString() + " s ";
                }
            }

            return result;
        }
    }
}
