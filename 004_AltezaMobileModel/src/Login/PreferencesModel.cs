using Alteza.Mobile.Model.Preference;

namespace Alteza.Mobile.Model.Login
{
    /// <summary>
    /// Display preferences of the signed-in user.
    /// </summary>
    public class PreferencesModel
    {
        public TimeZoneModel TimeZone { get; set; }
        public UnitMeasureModel UnitMeasure { get; set; }
        public bool IsRealTime { get; set; }
    }
}
