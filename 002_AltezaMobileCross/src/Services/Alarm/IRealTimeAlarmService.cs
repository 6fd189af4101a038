/*
 * Contract for a live alarm channel: callers connect and register a user name, then receive new
 * alarms and attend updates through the two events.
 */
using Alteza.Mobile.Model.Alarm;
using System;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Alarm
{
    public interface IRealTimeAlarmService
    {
        event EventHandler<AlarmModelV2> OnEventAlarmNew;
        event EventHandler<AlarmAttendMessage> OnEventAlarmUpdate;
        bool IsConnected { get; }
        Task Connect();
        Task Disconnect();
        Task Register(string userName);
    }
}
