/*
 * Describes an alarm type with its name, enabled flag and per-language texts. Cultures is null
 * until assigned.
 */
using System.Collections.Generic;

namespace Alteza.Mobile.Model.Alarm
{
    public class AlarmTypeModel
    {
        public short Id { get; set; }
        public string Name { get; set; }
        public bool IsEnabled { get; set; }
        public List<AlarmCultureModel> Cultures { get; set; }
    }

}
