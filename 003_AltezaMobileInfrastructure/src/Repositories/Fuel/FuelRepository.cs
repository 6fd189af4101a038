using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alteza.Mobile.Infrastructure.Mappers;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Vehicle;

namespace Alteza.Mobile.Infrastructure.Repositories.Fuel
{
    /// <summary>
    /// Reads fuel levels for the given service codes from the fuel management service.
    /// </summary>
    public class FuelRepository : IFuelRepository
    {
        private readonly string uriFuelManagement;

        public FuelRepository(ISettings settings)
        {
            uriFuelManagement = HttpService.UrlServiceFormatter(settings.Services.FuelManagement);
        }

        public Task<List<FuelLevelModel>> GetFuelLevel(SecurityModel security, string[] serviceCodes)
        {
            try
            {
                // The JWT is sent raw, without a scheme prefix, and a null token becomes an empty
                // header; service codes travel comma-joined, e.g. {"A1","B2"} gives "A1,B2".
                var headers = new Dictionary<string, string>
                {
                    {"Authorization", security.TokenJwt ?? ""},
                    {"serviceCodes", string.Join(",", serviceCodes)}
                };

                // Blocks on the HTTP call with .Result, so the returned task is always already
                // completed or the method throws before returning it.
                var rest = HttpService
                    .Get<Entities.FuelLevelHttpResponse>($"{uriFuelManagement}/Vehicle/FuelLevel/", headers)
                    .Result;

                // A failed call rethrows the exception carried in the response instead of mapping
                // empty data.
                if (rest.IsException) throw rest.Exception;

                return Task.FromResult(MapperFuelLevel.MapToEntity(rest.Data.Result));
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }
    }
}
