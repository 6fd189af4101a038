using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Traffic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.TrafficControl
{
    /// <summary>
    /// Contract for the traffic-control screen: assigning, reading and closing routes, and the
    /// vehicle states and actions offered there.
    /// </summary>
    public interface ITrafficControlService
    {
        /// <summary>
        /// Valida si tiene permisos para habilitar la nueva funcionalidad beta
        /// </summary>
        Task<bool> IsBetaNewFeature(SecurityModel security, int customerId);               

        /// <summary>
        /// Envía la asiganacion de la ruta
        /// </summary>
        /// <param name="assignRouteModel">Modelo con la asignacio de ruta</param>
        /// <returns>
        /// Asignación de ruta exitosa
        /// </returns>        
        Task<AssignRouteDto> AssignRouteToVehicleSelected(TrafficControlModelDto assignRouteModel);

        /// <summary>
        /// Obtiene la dirección del vehículo en la ubicación actual
        /// </summary>
        /// <param name="longitude">Longitud del vehículo</param>
        /// <param name="latitude">Latitud del vehículo</param>
        /// <returns>
        /// Geocodificación de lat y long obtenido de google
        /// </returns>
        Task<GeocodeModel> GetCurrentLocationInAddress(string longitude, string latitude);
          
        /// <summary>
        /// Envía el cierre de la ruta
        /// </summary>
        /// <param name="trafficRoute">Modelo con la VIN del vehiculo y el consecutivel del viaje o viaje y el cliente</param>
        /// <returns>
        /// Cierre de ruta exitoso
        /// </returns>
        Task<FinishRouteDto> FinishRouteToVehicleSelected(TrafficRouteModel trafficRoute);        
                             
        /// <summary>
        /// Retorna la ruta seleccionada
        /// </summary>
        /// <param name="routeId">Identificador de la ruta</param>
        /// <param name="tripId">Identificador del viaje</param>
        Task<AssignRouteDto> GetRoute(string routeId, string tripId);

        /// <summary>
        /// Obtiene los estados del vehiculo para control de trafico
        /// </summary>
        /// <param name="IdClient">Id del cliente que correspondiente a los vehiculos que tiene asignado</param>       
        /// <returns>
        /// Estados del vehiculo (precargado de la configuración)
        /// </returns>
        Task<ObservableCollection<StatusVehiclesModel>> GetStatusVehicles(string IdClient);
        
        /// <summary>
        /// Builds the action menu for one vehicle's route from the user's security data and the
        /// customer, so the actions shown depend on both.
        /// </summary>
        Task<ObservableCollection<MenuActionsModel>> FillActionsVehicle(SecurityModel security, int customerId, TrafficRouteModel trafficRoute);
    }
}
