/*
 * Describes which alarms were attended, by which users, with what status and from which source.
 * Inside this class, Type means the nested Legacy/Platform enum, not System.Type.
 */
using System;
using System.Collections.Generic;

namespace Alteza.Mobile.Model.Alarm
{
    public class AlarmAttendMessage
    {
        public List<Guid> Alarms { get; set; }
        public AlarmDetailStatus Status { get; set; }
        public List<string> Users { get; set; }
        public Type Source { get; set; }

        public enum Type
        {
            Legacy,
            Platform
        }
    }

}
