using System.Collections.Generic;
using System.Threading.Tasks;
using Alteza.Mobile.Model.Vehicle;

namespace Alteza.Mobile.Infrastructure.Repositories.RealTime
{
    /// <summary>
    /// Live position feed. After Connect, Register lists the service codes whose location updates
    /// should arrive.
    /// </summary>
    public interface IRealTimeRepository
    {
        event UpdateLocation OnUpdateLocation;

        bool IsConnected { get; }

        Task Connect();

        Task Disconnect();

        /// <summary>
        /// Takes a whole set of codes, so several vehicles can be followed over one connection.
        /// </summary>
        Task Register(IEnumerable<string> serviceCodes);
    }

    public delegate void UpdateLocation(EventModel eventModel);
}
