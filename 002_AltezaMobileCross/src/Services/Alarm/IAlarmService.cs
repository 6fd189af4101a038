/*
 * Declares the asynchronous alarm operations callers await: listing alarms and alarm types,
 * fetching one alarm in several forms, and attending, reading or deleting an alarm.
 */
using Alteza.Mobile.Model.Alarm;
using Alteza.Mobile.Model.Login;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Alarm
{
    public interface IAlarmService
    {
        /// <summary>
        /// Takes the V2 alarm model and a free-text comment, and returns an attend model rather
        /// than a bool.
        /// </summary>
        Task<AlarmAttendModel> AttendAlarm(SecurityModel security, AlarmModelV2 alarm, string commentAttend);
        Task<bool> DeleteAlarm(SecurityModel security, string alarmId);
        Task<AlarmModel> GetAlarm(UserModel user, string alarmId);
        Task<System.Collections.ObjectModel.ObservableCollection<AlarmModelV2>> GetAlarms(UserModel user);
        Task<System.Collections.Generic.List<AlarmTypeModel>> GetAlarmsTypes(UserModel user);
        Task<AlarmModel> GetAlarmWithAnnotations(UserModel user, string alarmId);
        /// <summary>
        /// Unlike the other single-alarm getters, this one takes a security model and an explicit
        /// language string.
        /// </summary>
        Task<AlarmModel> GetAlarmWithoutAction(SecurityModel security, string alarmId, string language);
        Task<bool> ReadAlarm(SecurityModel security, AlarmModelV2 alarm);
        /// <summary>
        /// The only member that takes no user or security argument.
        /// </summary>
        Task<AlarmModelV2> GetAlarmById(string alarmid);
    }
}
