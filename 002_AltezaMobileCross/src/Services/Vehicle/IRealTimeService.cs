using Alteza.Mobile.Model.Vehicle;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Vehicle
{
    /// <summary>
    /// Contract for the live location feed.
    /// </summary>
    public interface IRealTimeService
    {
        /// <summary>
        /// Raised for each location update of a registered vehicle.
        /// </summary>
        event EventHandler<EventModel> OnLocationUpdate;

        bool IsConnected { get; }

        Task Connect();

        Task Disconnect();

        /// <summary>
        /// Registers the service codes whose updates should be delivered.
        /// </summary>
        Task Register(IEnumerable<string> servicesCode);
    }
}
