namespace Alteza.Mobile.Model.Dto
{
    /// <summary>
    /// Time zone and unit preferences to save for a user.
    /// </summary>
    public class PreferenceUserDto
    {
        public string UserName { get; set; }
        public string Zone { get; set; }
        public string TimeZone { get; set; }
        public string Measure { get; set; }
        public int HoursDifference { get; set; }
    }
}
