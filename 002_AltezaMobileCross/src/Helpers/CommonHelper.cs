using System.Text.RegularExpressions;

namespace Alteza.Mobile.Cross.Helpers
{
    public static class CommonHelper
    {
        /// <summary>
        /// Puts a space before each capital that follows a lower-case letter or digit, so
        /// "AlarmDetail" becomes "Alarm Detail".
        /// </summary>
        public static string SplitPascalCase(string text)
        {
            return Regex.Replace(text ?? string.Empty, "(?<=[a-z0-9])([A-Z])", " $1");
        }
    }
}
