using System;
using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    public class AlarmAttendMessageResponse
    {
        /// <summary>
        /// Marks which alarm source produced the attend message.
        /// </summary>
        public enum Type
        {
            Legacy,
            Platform,
        }

        public List<Guid> Alarms { get; set; }

        public AlarmDetailStatusResponse Status { get; set; }

        public List<string> Users { get; set; }

        public Type Source { get; set; }
    }
}
