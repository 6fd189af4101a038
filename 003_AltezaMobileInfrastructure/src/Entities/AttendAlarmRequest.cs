using Alteza.Mobile.Infrastructure.Entities.Dto;
using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Request that attends several alarms at once, with one comment, channel, user and type id
    /// shared by all of them.
    /// </summary>
    internal class AttendAlarmRequest
    {
        public List<AttendAlarmDto> Alarms { get; set; }

        public string Comment { get; set; }

        public string Channel { get; set; }

        public string UserName { get; set; }

        public short AlarmTypeId { get; set; }
    }
}
