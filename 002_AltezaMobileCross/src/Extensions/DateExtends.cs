using System;

namespace Alteza.Mobile.Cross.Extensions
{
    public static class DateExtends
    {
        /// <summary>
        /// The UTC time of the date moved by the user's hours of difference from UTC. A date of
        /// local kind is first turned into UTC; any other kind is taken as UTC.
        /// </summary>
        public static DateTime ConvertToTimeZone(this DateTime date, int hoursDifference)
        {
            var utc = date.Kind == DateTimeKind.Local ? date.ToUniversalTime() : date;
            return DateTime.SpecifyKind(utc.AddHours(hoursDifference), DateTimeKind.Unspecified);
        }

        public static string ConvertToStringTimeZone(this DateTime date, int hoursDifference)
        {
            return date.ConvertToTimeZone(hoursDifference).ToString("dd/MM/yyyy h:mm tt");
        }
    }
}
