using Alteza.Mobile.Model.Vehicle;
using Alteza.Mobile.Model.Login;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms.GoogleMaps;

namespace Alteza.Mobile.Cross.Services.Vehicle
{
    /// <summary>
    /// Contract for device position, vehicle groups, states and vehicle lists.
    /// </summary>
    public interface ILocationService
    {
        Task<Position> GetCurrentLocation();
        Task<ObservableCollection<GroupModel>> GetGroups(SecurityModel security, int customerId);
        Task<EventModel> GetLastEvent(SecurityModel security, string serviceCode);        
        Task<ObservableCollection<EventModel>> GetVehicles(SecurityModel security);
        /// <summary>
        /// Synchronous filter over a list already in memory, so it needs no server call.
        /// </summary>
        List<EventModel> GetVehiclesFilter(List<EventModel> vehicles, string filter);
        /// <summary>
        /// Returns the last stored vehicle list without contacting the server.
        /// </summary>
        Task<ObservableCollection<EventModel>> GetVehiclesFromCache();        
        Task<ObservableCollection<StateModel>> GetVehicleStates();        
        Task<ObservableCollection<EventModel>> GetVehiclesWithInfo(UserModel user);
    }
}
