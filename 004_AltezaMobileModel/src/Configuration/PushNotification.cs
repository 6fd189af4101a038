/*
 * Holds the connection strings and the hub name needed to reach a notification hub.
 */
namespace Alteza.Mobile.Model.Configuration
{
    /// <summary>
    /// Notification hub connection data.
    /// </summary>
    public class PushNotification
    {
        public string ListenConnectionString { get; set; }
        public string ManagementConnectionString { get; set; }
        public string HubName { get; set; }
    }
}
