using Alteza.Mobile.Model.Alarm;
using Alteza.Mobile.Model.Login;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.Alarm
{
    /// <summary>
    /// Alarm operations; most of them need the caller's security credentials.
    /// </summary>
    public interface IAlarmRepository
    {
        /// <summary>
        /// Attend an alarm
        /// </summary>
        /// <param name="security">Security object</param>
        /// <param name="alarms">Alarms</param>
        /// <param name="commentAttend">Comment for when attention an alarm</param>
        /// <returns>Result of the attention</returns>
        Task<AlarmAttendModel> AttendAlarm(SecurityModel security, AlarmModelV2 alarms, string commentAttend);

        /// <summary>
        /// Delete the alarm
        /// </summary>
        /// <param name="security">Security model</param>
        /// <param name="alarmId">Id to delete</param>
        /// <returns>True or false</returns>
        Task<bool> DeleteAlarm(SecurityModel security, string alarmId);

        /// <summary>
        /// Get the alarm
        /// </summary>
        /// <param name="security">Security object</param>
        /// <param name="alarmId">Alarm Id</param>
        /// <returns>Alarm</returns>
        Task<AlarmModel> GetAlarm(SecurityModel security, string alarmId);

        /// <summary>
        /// Get the list of the alarms
        /// </summary>
        /// <param name="security">Security object</param>
        /// <param name="culture">Culture</param>
        /// <returns>List of alarms</returns>
        Task<ObservableCollection<AlarmModelV2>> GetAlarms(SecurityModel security, string culture);

        /// <summary>
        /// Get the alarm type
        /// </summary>
        /// <param name="culture">Culture</param>
        /// <param name="user">User</param>
        /// <returns>List with the alarms type</returns>
        Task<List<AlarmTypeModel>> GetAlarmsTypes(string culture, UserModel user);

        /// <summary>
        /// Get the alarm with the annotations
        /// </summary>
        /// <param name="security">Security</param>
        /// <param name="alarmId">Alarm id</param>
        /// <returns>Alarm</returns>
        Task<AlarmModel> GetAlarmWithAnnotations(SecurityModel security, string alarmId);

        /// <summary>
        /// Get the alarm without actions
        /// </summary>
        /// <param name="security">Security object</param>
        /// <param name="alarmId">Alarm Id</param>
        /// <param name="language">Language</param>
        /// <returns>Alarm</returns>
        Task<AlarmModel> GetAlarmWithoutAction(SecurityModel security, string alarmId, string language);

        /// <summary>
        /// Set the alarms as Read
        /// </summary>
        /// <param name="security">Security object</param>
        /// <param name="alarmIds">List with alarms Ids</param>
        /// <returns>True or false</returns>
        Task<bool> ReadAlarm(SecurityModel security, List<string> alarmIds);

        /// <summary>
        /// Groups alarm allows you to obtain a grouped alarm
        /// </summary>
        /// <param name="alarmid">Alarm id</param>
        /// <returns>Grouped alarm</returns>
        Task<AlarmModelV2> GroupAlarmById(string alarmid);
    }
}
