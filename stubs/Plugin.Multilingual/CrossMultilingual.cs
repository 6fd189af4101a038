// Stand-in for Plugin.Multilingual (CrossMultilingual, IMultilingual): the device culture is this
// machine's installed UI culture; the app's current culture starts as the device's and can be set.
using System.Globalization;

namespace Plugin.Multilingual
{
    public interface IMultilingual
    {
        CultureInfo CurrentCultureInfo { get; set; }

        CultureInfo DeviceCultureInfo { get; set; }
    }

    public static class CrossMultilingual
    {
        public static IMultilingual Current { get; } = new MultilingualImplementation();
    }

    public class MultilingualImplementation : IMultilingual
    {
        private CultureInfo currentCultureInfo;

        public CultureInfo DeviceCultureInfo { get; set; } = CultureInfo.InstalledUICulture;

        /// <summary>
        /// Until it is set, the app follows the device culture. Setting it also sets the calling
        /// thread's cultures.
        /// </summary>
        public CultureInfo CurrentCultureInfo
        {
            get => currentCultureInfo ?? DeviceCultureInfo;
            set
            {
                currentCultureInfo = value;
                CultureInfo.CurrentCulture = value;
                CultureInfo.CurrentUICulture = value;
            }
        }
    }
}
