using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Extensions
{
    /// <summary>
    /// Values kept between runs of the app in Application.Current.Properties, each stored as its
    /// JSON text under its key. The platform saves the properties when asked.
    /// </summary>
    public static class AppProperties
    {
        /// <summary>
        /// The value stored under the key, or the type's default when there is none.
        /// </summary>
        public static T Get<T>(string key)
        {
            if (Application.Current.Properties.TryGetValue(key, out var value) && value is string json)
            {
                return JsonConvert.DeserializeObject<T>(json);
            }

            return default;
        }

        public static Task Replace<T>(string key, T value)
        {
            Application.Current.Properties[key] = JsonConvert.SerializeObject(value);
            return Application.Current.SavePropertiesAsync();
        }

        public static Task ClearAll()
        {
            Application.Current.Properties.Clear();
            return Application.Current.SavePropertiesAsync();
        }
    }
}
