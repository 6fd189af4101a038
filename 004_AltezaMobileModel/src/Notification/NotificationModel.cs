using Alteza.Mobile.Model.Base;
using System.Collections.Generic;

namespace Alteza.Mobile.Model.Notification
{
    /// <summary>
    /// Push notification payload. DataOption starts as an empty dictionary so readers need not
    /// check for null, unless it is replaced.
    /// </summary>
    public class NotificationModel : NotifyPropertyChange
    {
        private string action;
        private string alarmId;
        private string title;
        private string serviceCode;

        public NotificationModel()
        {
            DataOption = new Dictionary<string, object>();
        }

        public string Action
        {
            get { return action; }
            set { SetPropertyValue(ref action, value); }
        }

        public Dictionary<string, object> DataOption { get; set; }

        /// <summary>
        /// The property is IdAlarm while the field is alarmId.
        /// </summary>
        public string IdAlarm
        {
            get { return alarmId; }
            set { SetPropertyValue(ref alarmId, value); }
        }

        public string Title
        {
            get { return title; }
            set { SetPropertyValue(ref title, value); }
        }

        public string ServiceCode
        {
            get { return serviceCode; }
            set { SetPropertyValue(ref serviceCode, value); }
        }
    }
}
