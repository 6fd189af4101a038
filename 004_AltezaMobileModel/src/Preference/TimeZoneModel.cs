namespace Alteza.Mobile.Model.Preference
{
    /// <summary>
    /// One selectable time zone with its offset data.
    /// </summary>
    public class TimeZoneModel
    {
        public string DescriptionZone { get; set; }
        public string Zone { get; set; }
        public int UnitTimeZone { get; set; }
        public int HoursDifference { get; set; }
        public string Measure { get; set; }
    }
}
