using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.Notification
{
    /// <summary>
    /// Per-alarm-type push setting. Text fields start empty rather than null.
    /// </summary>
    public class NotificationSettingModel : NotifyPropertyChange
    {

        string description = string.Empty;
        short alarmTypeId;
        bool isEnabledPushNotification;
        string title = string.Empty;

        public string Description
        {
            get { return description; }
            set { SetPropertyValue(ref description, value); }
        }
        /// <summary>
        /// Exposed as Id but backed by the alarm type id, a short.
        /// </summary>
        public short Id
        {
            get { return alarmTypeId; }
            set { SetPropertyValue(ref alarmTypeId, value); }
        }
        public bool IsEnabledPushNotification
        {
            get { return isEnabledPushNotification; }
            set { SetPropertyValue(ref isEnabledPushNotification, value); }
        }
        public string Title
        {
            get { return title; }
            set { SetPropertyValue(ref title, value); }
        }
    }
}
