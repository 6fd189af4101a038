namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Turns push notifications for one alarm type on or off for a user.
    /// </summary>
    class NotificationRequest
    {
        public short AlarmTypeId { get; set; }

        public bool IsEnabledPushNotification { get; set; }

        public string UserName { get; set; }
    }
}
