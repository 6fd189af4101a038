/*
 * Records whether an alarm was attended, by whom, for which business, with what message and when.
 * None of its properties call SetPropertyValue.
 */
using System;
using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.Alarm
{
    public class AlarmAttendModel : NotifyPropertyChange
    {
        public bool IsAttend { get; set; }
        public string BusinessName { get; set; }
        public string User { get; set; }
        public string Message { get; set; }
        public DateTime LastModified { get; set; }
    }

}
