using System.Collections.Generic;

namespace Alteza.Mobile.Model.Dto
{
    /// <summary>
    /// Alarms a user acts on at once.
    /// </summary>
    public class OperationAlarmDto
    {
        public List<string> AlarmsId { get; set; }
        public string UserName { get; set; }
    }
}
