using Flurl;
using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Infrastructure.Mappers;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Traffic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.TrafficControl
{
    /// <summary>
    /// Assigns, looks up and ends vehicle routes and reverse-geocodes the current position.
    /// </summary>
    public class TrafficControlRepository : ITrafficControlRepository
    {
        private readonly string key;
        private readonly string urlGoogleCurrentLocation;
        private readonly string urlTrafficControl;

        public TrafficControlRepository(ISettings settings)
        {
            urlTrafficControl = HttpService.UrlServiceFormatter(settings.Services.TrafficControl);
            key = settings.WordText.ApiKeyCT;
            urlGoogleCurrentLocation = HttpService.UrlServiceFormatter(settings.Services.GoogleCurrentLocation);
        }

        public Task<AssignRouteDto> AssignRouteToVehicleSelected(TrafficControlModelDto assignRouteModel)
        {
            var result = new AssignRouteDto();
            var url = $"{urlTrafficControl}/Route";

            AssignRouteRequest assignRouteRequest = MapperTrafficControl.MapTrafficControl(assignRouteModel);

            var response = HttpService.Post<AssignRouteResponse>(url, assignRouteRequest).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            if (response.Data != null)
            {
                result = MapperTrafficControl.MapAssignRoute(response.Data, response.StatusCode.ToString());
            }
            else
            {
                // A refused assignment has no body read; its status still tells a conflict apart.
                result.StatusCode = response.StatusCode.ToString();
            }

            return Task.FromResult(result);
        }

        public Task<FinishRouteDto> FinishRouteToVehicleSelected(FinishRouteModel finishRouteModel)
        {
            // The end-route request is built from the server's current copy of the route, so one
            // extra GET precedes the PUT.
            var assignRoute = MapperTrafficControl.MapFinishRouteModel(GetRoute(finishRouteModel.RouteId, finishRouteModel.TripId).Result);

            var result = new FinishRouteDto();

            var response = HttpService.Put<AssignRouteResponse>($"{urlTrafficControl}/Route/end-route", assignRoute).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            if (response.Data != null)
            {
                result = MapperTrafficControl.MapFinishRoute(response.Data, response.StatusCode.ToString());
            }

            return Task.FromResult(result);
        }

        /// <summary>
        /// Parameters are longitude then latitude, but the latlng value is sent latitude first as
        /// the service expects.
        /// </summary>
        public Task<GeocodeModel> GetCurrentLocationAddress(string longitude, string latitude)
        {
            var result = new GeocodeModel();

            latitude = latitude.Replace(",", ".");
            longitude = longitude.Replace(",", ".");
            var coordinates = latitude + "," + longitude;
            var url = urlGoogleCurrentLocation.SetQueryParams(new
            {
                key,
                latlng = coordinates
            });

            var response = HttpService.Get<GeocodeResponse>(url).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            if (response.Data != null)
            {
                result = MapperTrafficControl.MapGeocodeModel(response.Data);
            }

            return Task.FromResult(result);
        }

        public Task<AssignRouteDto> GetRoute(string routeId, string tripId)
        {
            var result = new AssignRouteDto();

            var response = HttpService.Get<AssignRouteResponse>($"{urlTrafficControl}/route/{routeId}/trip/{tripId}").Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            if (response.Data != null)
            {
                result = MapperTrafficControl.MapAssignRoute(response.Data, response.StatusCode.ToString());
            }

            return Task.FromResult(result);
        }

        public Task<ObservableCollection<StatusVehiclesModel>> GetStatusVehicles(string idClient)
        {
            var result = new ObservableCollection<StatusVehiclesModel>();

            var response = HttpService.Get<System.Collections.Generic.List<StatusVehiclesResponse>>($"{urlTrafficControl}/Route/{idClient}").Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            if (response.Data != null)
            {
                result = MapperTrafficControl.MapStatusVehicles(response.Data);
            }

            return Task.FromResult(result);
        }

        public Task<bool> IsBetaNewFeature(SecurityModel security, int clientId)
        {
            // Always false regardless of input.
            return Task.FromResult(false);
        }
    }
}
