using Alteza.Mobile.Cross.Facade;
using Alteza.Mobile.Cross.Providers.Network;
using Alteza.Mobile.Cross.Providers.Phone;
using Alteza.Mobile.Cross.Services.Tracing;
using Alteza.Mobile.Infrastructure.Repositories.VehicleRoute;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Vehicle;
using Alteza.Mobile.Model.VehicleRoute;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Vehicle
{
    public class VehicleRouteService : IVehicleRouteService
    {
        #region [Members]

        private readonly IVehicleRouteRepository vehicleRouteRepository;
        #endregion

        #region [Constructors]
        public VehicleRouteService(IVehicleRouteRepository vehicleRouteRepository)
        {
            this.vehicleRouteRepository = vehicleRouteRepository;
        }
        #endregion

        #region [Methods]

        #region [Public]


        /// <summary>
        /// Asks for the vehicle's route on the device's current local date formatted as yyyyMMdd.
        /// </summary>
        public Task<List<VehicleRouteEventModel>> GetCurrentDayVehicleAsync(SecurityModel security,EventModel detailEvent,PreferencesModel preferences)
        {
            var vehicleRouteDto = new VehicleRouteDto
            {
                ServiceCode = detailEvent.ServiceCode,
                Date = DateTime.Now.ToString("yyyyMMdd"),
                Difference = preferences.TimeZone.HoursDifference * ((preferences.TimeZone.HoursDifference < 0) ? -1 : 1)
            };
            return vehicleRouteRepository.GetCurrentDayVehicle(security,vehicleRouteDto);
        }
        #endregion


        #region [Private]
        #endregion


        #endregion
    }
}
