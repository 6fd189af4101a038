using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Infrastructure.Mappers;
using Alteza.Mobile.Infrastructure.Repositories.Location;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Vehicle;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms.GoogleMaps;

namespace Alteza.Mobile.Infrastructure.Repositories.Location
{
    public class LocationRepository : ILocationRepository
    {
        private readonly string urlLocation;
        private readonly string urlGroups;
        public LocationRepository(ISettings settings)
        {
            urlLocation = settings.Services.Location.UrlServiceFormatter();
            urlGroups = settings.Services.User.UrlServiceFormatter();
        }

        /// <summary>
        /// Waits at most 2 seconds for a high-accuracy fix; if there is none, returns a default
        /// Position (0, 0), not null.
        /// </summary>
        public async Task<Position> GetCurrentLocation()
        {
            Position position = new Position();
            Xamarin.Essentials.Location locationResult = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.High, System.TimeSpan.FromSeconds(2)));

            if (locationResult != null)
                position = new Position(locationResult.Latitude, locationResult.Longitude);

            return position;
        }

        public Task<List<GroupModel>> GetCustomerGroups(SecurityModel security, int customerId)
        {
            var result = HttpService.Get<List<GroupResponse>>($"{urlGroups}/GruposVehiculos/ObtenerGruposxidcliente?idcliente={customerId}").Result;

            if (result.IsException)
            {
                throw result.Exception;
            }

            return Task.FromResult(result.Data.MapToEntity());
        }

        /// <summary>
        /// Uses the JWT token with a "bearer" prefix; GetLastEvent uses TokenNw instead, so the two
        /// endpoints expect different tokens.
        /// </summary>
        public Task<List<EventModel>> GetEventVehicles(SecurityModel security, string userName)
        {
            var authenticationHeader = new Dictionary<string, string>
            {
                { "Authorization", $"bearer {security.TokenJwt}" }
            };

            var result = HttpService.Get<List<EventVehicleResponse>>($"{urlLocation}/Location/{userName}/vehicles", authenticationHeader).Result;

            if (result.IsException)
            {
                throw result.Exception;
            }

            return Task.FromResult(result.Data.MapToEntity());
        }

        public Task<EventModel> GetLastEvent(SecurityModel security, string serviceCode)
        {
            var authenticationHeader = new Dictionary<string, string>
            {
                { "Authorization", $"bearer {security.TokenNw.Token}" }
            };

            // A 5-second timeout limits this single-vehicle lookup.
            var result = HttpService.Get<EventVehicleResponse>($"{urlLocation}/Location/{serviceCode}", authenticationHeader, System.TimeSpan.FromSeconds(5)).Result;

            if (result.IsException)
            {
                throw result.Exception;
            }

            return Task.FromResult(result.Data.MapToEntity());
        }

        public Task<List<GroupModel>> GetUserGroups(SecurityModel security, string userName)
        {
            // nameof yields the literal parameter name "userName", so renaming the parameter
            // changes the query key.
            var result = HttpService.Get<List<GroupResponse>>($"{urlGroups}/v1/Group?{nameof(userName)}={userName}").Result;

            if (result.IsException)
            {
                throw result.Exception;
            }

            return Task.FromResult(result.Data.MapToEntity());
        }

        public Task<List<StateModel>> GetVehicleStates()
        {
            List<StateModel> states = new List<StateModel>
                    {
                        new StateModel
                        {
                            State = Model.Enumerations.VehicleState.Todos,
                            Name="strAllStates",
                            IsChecked=true,
                            Order=1,
                            SelectAll=true
                        },
                        new StateModel
                        {
                            State = Model.Enumerations.VehicleState.Movimiento,
                            Name="strMovement",
                            Order=2,
                            IsChecked=true
                        },
                        new StateModel
                        {
                            State = Model.Enumerations.VehicleState.Parado,
                            Name="strStopped",
                            Order=3,
                            IsChecked=true
                        },
                        new StateModel
                        {
                            State = Model.Enumerations.VehicleState.Apagado,
                            Name="strOff",
                            Order=4,
                            IsChecked=true
                        },
                        new StateModel
                        {
                            State = Model.Enumerations.VehicleState.SinSenial,
                            Name="strNoSignal",
                            Order=5,
                            IsChecked=true
                        }
                    };
            return Task.FromResult(states);
        }
    }
}
