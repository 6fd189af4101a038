using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Traffic;

namespace Alteza.Mobile.Infrastructure.Repositories.TrafficControl
{
    public interface ITrafficControlRepository
    {
        /// <summary>
        /// Reports whether the client has the beta feature for the secured user.
        /// </summary>
        Task<bool> IsBetaNewFeature(SecurityModel security, int clientId);

        Task<AssignRouteDto> AssignRouteToVehicleSelected(TrafficControlModelDto assignRouteModel);

        /// <summary>
        /// Coordinates are passed as strings, longitude first.
        /// </summary>
        Task<GeocodeModel> GetCurrentLocationAddress(string longitude, string latitude);

        Task<FinishRouteDto> FinishRouteToVehicleSelected(FinishRouteModel finishRouteModel);

        /// <summary>
        /// Identifies a route by route id and trip id, both as strings.
        /// </summary>
        Task<AssignRouteDto> GetRoute(string routeId, string tripId);

        /// <summary>
        /// The client id is a string here, unlike the int used by IsBetaNewFeature.
        /// </summary>
        Task<ObservableCollection<StatusVehiclesModel>> GetStatusVehicles(string idClient);
    }
}
