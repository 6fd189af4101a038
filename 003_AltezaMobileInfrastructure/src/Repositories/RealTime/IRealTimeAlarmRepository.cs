using System.Threading.Tasks;
using Alteza.Mobile.Model.Alarm;

namespace Alteza.Mobile.Infrastructure.Repositories.RealTime
{
    /// <summary>
    /// Live alarm feed. Connect, then Register with a user name; new alarms and attended alarms
    /// come through separate events.
    /// </summary>
    public interface IRealTimeAlarmRepository
    {
        event NewAlarm OnEventAlarmNew;

        event UpdateAlarm OnEventAlarmUpdate;

        /// <summary>
        /// Lets callers skip Connect when the link is already up.
        /// </summary>
        bool IsConnected { get; }

        Task Connect();

        Task Disconnect();

        /// <summary>
        /// Picks the user whose alarms arrive through the events.
        /// </summary>
        Task Register(string userName);
    }

    public delegate void NewAlarm(AlarmModelV2 eventModel);

    public delegate void UpdateAlarm(AlarmAttendMessage eventModel);
}
