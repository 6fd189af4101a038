namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Monolith user data, with alarm view and attend rights and business names.
    /// </summary>
    public class UserMonoLithResponse
    {
        /// <summary>
        /// Customer name for the mono lith user
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// If user can have attend alarms
        /// </summary>
        public bool AttendAlarm { get; set; }

        /// <summary>
        /// If user can view alarms
        /// </summary>
        public bool ViewAlarm { get; set; }

        /// <summary>
        /// Business name for the mono lith user
        /// </summary>
        public string BusinessName { get; set; }
    }
}
