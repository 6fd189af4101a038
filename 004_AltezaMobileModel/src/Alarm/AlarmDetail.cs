/*
 * AlarmDetail groups an alarm's first and last occurrence with the list of its occurrences.
 * AlarmDetailStatus records the attend status, comment, user and modification time. Every property
 * writes through SetPropertyValue from the NotifyPropertyChange base. The backing fields are
 * public as well, so code that writes a field directly skips that call.
 */
using System;
using System.Collections.Generic;
using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.Alarm
{
    public class AlarmDetail : NotifyPropertyChange
    {
        public AlarmFirst first;
        public AlarmLast last;
        public List<AlarmMap> alarms;

        public AlarmFirst First { get => first; set => SetPropertyValue(ref first, value); }
        public AlarmLast Last { get => last; set => SetPropertyValue(ref last, value); }
        public List<AlarmMap> Alarms { get => alarms; set => SetPropertyValue(ref alarms, value); }
    }

    public class AlarmDetailStatus : NotifyPropertyChange
    {
        public string comment;
        public string userName;
        /// <summary>
        /// Nullable, so a status can carry no modification time at all.
        /// </summary>
        public DateTime? lastModified;
        public Model.Enumerations.AlarmStatus status;

        public string Comment { get => comment; set => SetPropertyValue(ref comment, value); }
        public string UserName { get => userName; set => SetPropertyValue(ref userName, value); }
        public DateTime? LastModified { get => lastModified; set => SetPropertyValue(ref lastModified, value); }
        public Model.Enumerations.AlarmStatus Status { get => status; set => SetPropertyValue(ref status, value); }
    }
}
