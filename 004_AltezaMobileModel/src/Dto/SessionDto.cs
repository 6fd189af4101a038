namespace Alteza.Mobile.Model.Dto
{
    /// <summary>
    /// A sign-in session with the device and app it was opened on.
    /// </summary>
    public class SessionDto
    {
        public string UserName { get; set; }
        public string DeviceId { get; set; }
        public string Model { get; set; }
        public string Manufacturer { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public string Platform { get; set; }
        public string Idiom { get; set; }
        public string Language { get; set; }
        public string Channel { get; set; }
    }
}
