namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Stored preferences as returned by the service.
    /// </summary>
    class PreferenceResponse
    {
        public string TimeZone { get; set; }
        public string Zone { get; set; }
        public int HoursDifference { get; set; }
        public string Measure { get; set; }
    }
}
