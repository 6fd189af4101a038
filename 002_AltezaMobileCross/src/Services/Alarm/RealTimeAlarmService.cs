using Alteza.Mobile.Infrastructure.Repositories.RealTime;
using Alteza.Mobile.Model.Alarm;
using System;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Alarm
{
    /// <summary>
    /// Relays live alarm events from the repository to its own subscribers, with this service as
    /// sender.
    /// </summary>
    public class RealTimeAlarmService : IRealTimeAlarmService
    {
        private readonly IRealTimeAlarmRepository realTimeAlarmRepository;

        public RealTimeAlarmService(IRealTimeAlarmRepository realTimeAlarmRepository)
        {
            this.realTimeAlarmRepository = realTimeAlarmRepository;
            // Handlers are attached once in the constructor and never detached, so the repository
            // keeps this service alive.
            this.realTimeAlarmRepository.OnEventAlarmNew += RealTimeAlarmRepository_OnEventAlarmNew;
            this.realTimeAlarmRepository.OnEventAlarmUpdate += RealTimeAlarmRepository_OnEventAlarmUpdate;
        }

        public event EventHandler<AlarmModelV2> OnEventAlarmNew;
        public event EventHandler<AlarmAttendMessage> OnEventAlarmUpdate;

        public bool IsConnected => this.realTimeAlarmRepository.IsConnected;

        /// <summary>
        /// Connection state stays in the repository; IsConnected reads it directly.
        /// </summary>
        public async Task Connect()
        {
            await this.realTimeAlarmRepository.Connect();
        }

        public async Task Disconnect()
        {
            await this.realTimeAlarmRepository.Disconnect();
        }

        public async Task Register(string userName)
        {
            await this.realTimeAlarmRepository.Register(userName);
        }

        private void RealTimeAlarmRepository_OnEventAlarmNew(AlarmModelV2 eventModel)
        {
            // Invoked only when someone subscribes; with no subscribers the event is dropped.
            OnEventAlarmNew?.Invoke(this, eventModel);
         }

        private void RealTimeAlarmRepository_OnEventAlarmUpdate(AlarmAttendMessage eventModel)
        {
            OnEventAlarmUpdate?.Invoke(this, eventModel);
        }
    }
}
