using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Preference;
using Alteza.Mobile.Model.VehicleRoute;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Infrastructure.Mappers;


namespace Alteza.Mobile.Infrastructure.Repositories.VehicleRoute
{
    /// <summary>
    /// Reads route reports from the route service configured in the settings. The base address is
    /// kept without its trailing slash so paths can be appended with "/".
    /// </summary>
    public class VehicleRouteRepository : IVehicleRouteRepository
    {
        private readonly string uriVehicleRouteManagement;

        public VehicleRouteRepository(ISettings settings)
        {
            this.uriVehicleRouteManagement = HttpService.UrlServiceFormatter(settings.Services.Route);
        }


        /// <summary>
        /// A missing token is sent as an empty Authorization header instead of leaving the header
        /// out. A transport failure is thrown again, while an empty result gives null rather than
        /// an empty list.
        /// </summary>
        public async Task<List<VehicleRouteEventModel>> GetCurrentDayVehicle(SecurityModel security, VehicleRouteDto vehicleRoute)
        {
            List<VehicleRouteEventModel> vehicleRouteEvent = null;
            var headers = new Dictionary<string, string>
            {
                { "Authorization", security.TokenJwt ?? "" }
            };
            // The values are put into the query without escaping, so a plate or date containing
            // '&', '?' or spaces changes the request.
            var responseDeserialize = await HttpService.Get<List<List<VehicleRouteResponse>>>($"{this.uriVehicleRouteManagement}/Reports/GenerarReporteConsolidadoDiaActual?placa={vehicleRoute.ServiceCode}&fecha={vehicleRoute.Date}&diferencia={vehicleRoute.Difference}", headers).ConfigureAwait(false);
            if (responseDeserialize.IsException)
                throw responseDeserialize.Exception;
            if (responseDeserialize.Data != null && responseDeserialize.Data.Any())
                vehicleRouteEvent = MapperVehicleRoutes.MapToEntity(responseDeserialize.Data.FirstOrDefault());

            return vehicleRouteEvent;
        }
    }
}
