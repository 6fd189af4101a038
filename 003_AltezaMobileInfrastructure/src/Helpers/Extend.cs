using Newtonsoft.Json;
using Xamarin.Forms;

namespace Alteza.Mobile.Infrastructure.Helpers
{
    public static class Extend
    {
        /// <summary>
        /// Deep-copies through a JSON round trip, so only members that Newtonsoft serializes
        /// survive. A null source returns default.
        /// </summary>
        public static T CloneJson<T>(this T source)
        {
            if (ReferenceEquals(source, null))
            {
                return default;
            }
            var serialized = JsonConvert.SerializeObject(source);
            return JsonConvert.DeserializeObject<T>(serialized);
        }

        /// <summary>
        /// Produces #AARRGGBB with alpha first. Components are truncated, not rounded; 0.5 becomes
        /// 127 (7F).
        /// </summary>
        public static string GetHexString(this Color color)
        {
            var red = (int)(color.R * 255);
            var green = (int)(color.G * 255);
            var blue = (int)(color.B * 255);
            var alpha = (int)(color.A * 255);
            var hex = $"#{alpha:X2}{red:X2}{green:X2}{blue:X2}";

            return hex;
        }

        /// <summary>
        /// The first character is upper-cased and the rest lower-cased, so "hELLO" becomes "Hello".
        /// Null or empty input gives an empty string.
        /// </summary>
        public static string StartUpper(this string value)
        {
            var result = string.Empty;
            if (!string.IsNullOrEmpty(value))
            {
                result = value.Substring(0, 1).ToUpper() + value.Substring(1).ToLower();
            }

            return result;
        }
    }
}
