namespace Alteza.Mobile.Model.Dto
{
    /// <summary>
    /// A survey answer with the device it was sent from.
    /// </summary>
    public class FeedbackDto
    {
        public int FeedbackId { get; set; }
        public byte SelectValue { get; set; }
        public string Comments { get; set; }
        public string UserName { get; set; }
        public string DeviceName { get; set; }
        public string Idiom { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string Platform { get; set; }
        public string Version { get; set; }
    }
}
