using System.Collections.Generic;
using System.Linq;
using Alteza.Mobile.Model.Alarm;

namespace Alteza.Mobile.Cross.Enriching
{
    public static class EnrichAlarm
    {
        /// <summary>
        /// Gives the alarm the description of its type, in the language the types were asked in.
        /// An alarm whose type is not in the list keeps its own.
        /// </summary>
        public static void EnrichAlarmDescription(AlarmModel alarm, List<AlarmTypeModel> alarmTypes)
        {
            var culture = alarmTypes?.FirstOrDefault(x => x.Id == alarm.AlarmType?.Id)?.Cultures?.FirstOrDefault();
            if (culture != null)
            {
                alarm.Description = culture.Description;
            }
        }
    }
}
