using Alteza.Mobile.Model.Vehicle;
using Alteza.Mobile.Infrastructure.Repositories.RealTime;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Vehicle
{
    /// <summary>
    /// Relays location updates from the repository as a standard .NET event that sends this service
    /// as the sender.
    /// </summary>
    public class RealTimeService: IRealTimeService
    {
        public readonly IRealTimeRepository realTimeRepository;

        public event EventHandler<EventModel> OnLocationUpdate;

        public bool IsConnected { get { return realTimeRepository.IsConnected; } }

        public RealTimeService(IRealTimeRepository realTimeRepository)
        {
            this.realTimeRepository = realTimeRepository;
            // The service subscribes for its whole lifetime and never unsubscribes.
            this.realTimeRepository.OnUpdateLocation += RealTimeRepository_OnUpdateLocation;
        }

        public async Task Connect()
        {
           await realTimeRepository.Connect();
        }

        public async Task Disconnect()
        {
            await realTimeRepository.Disconnect();
        }

        public async Task Register(IEnumerable<string> servicesCode)
        {
            await realTimeRepository.Register(servicesCode);
        }

        private void RealTimeRepository_OnUpdateLocation(EventModel eventModel)
        {
            // With no subscribers, the update is dropped.
            OnLocationUpdate?.Invoke(this, eventModel);
        }
    }
}
