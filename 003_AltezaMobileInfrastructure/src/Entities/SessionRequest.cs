namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Device and user details sent to register a session.
    /// </summary>
    class SessionRequest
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

        /// <summary>
        /// The channel the session comes from.
        /// </summary>
        public string Channel { get; set; }
    }
}
