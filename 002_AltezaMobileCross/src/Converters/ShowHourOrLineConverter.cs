using System;
using System.Globalization;
using Alteza.Mobile.Cross.Extensions;
using Alteza.Mobile.Cross.ViewModels.Base;
using Alteza.Mobile.Model.Login;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Shows a time in the user's time zone; a DateTimeOffset gives hours and minutes, a DateTime
    /// also gives seconds.
    /// </summary>
    public class ShowHourOrLineConverter : ValueConverter<object, string>
    {
        public override string Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string valueShow = string.Empty;
            PreferencesModel preferences = SharedData.Preferences;

            // Preferences not yet loaded show as empty for every input type.
            if (preferences == null)
            {
                return valueShow;
            }

            int hoursDifference = preferences.TimeZone.HoursDifference;
            if (value is DateTimeOffset)
            {
                DateTimeOffset dateValue = (DateTimeOffset)value;
                DateTime date = dateValue.DateTime;

                // An unset offset date shows " - ".
                if (date == DateTime.MinValue)
                {
                    valueShow = " - ";
                }
                else
                {
                    valueShow = date.ConvertToTimeZone(hoursDifference).ToString("h:mm tt");
                }
            }
            else if (value is DateTime)
            {
                DateTime date = (DateTime)value;
                if (preferences != null)
                {
                    valueShow = date.ConvertToTimeZone(hoursDifference).ToString("h:mm:ss tt");
                }
            }

            // Values of any other type show as empty.
            return valueShow;
        }

        public override object ConvertBack(string value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
