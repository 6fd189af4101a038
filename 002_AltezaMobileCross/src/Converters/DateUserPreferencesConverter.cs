using System;
using System.Globalization;
using Alteza.Mobile.Cross.Extensions;
using Alteza.Mobile.Cross.ViewModels.Base;
using Alteza.Mobile.Model.Login;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Formats a date in the user's time zone from the shared preferences; non-dates become an
    /// empty string.
    /// </summary>
    public class DateUserPreferencesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            PreferencesModel preferences = SharedData.Preferences;
            if (value is DateTime)
            {
                DateTime dateValue = (DateTime)value;
                // A year of 1 marks an unset date (DateTime.MinValue), and with no preferences
                // there is no offset, so the raw value goes back unformatted.
                if (preferences != null && dateValue.Year > 1)
                {
                    int hoursDifference = preferences.TimeZone.HoursDifference;
                    return System.Convert.ToDateTime(value).ConvertToStringTimeZone(hoursDifference);
                }

                return value;
            }

            // Anything that is not a DateTime, including null, shows as empty.
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
