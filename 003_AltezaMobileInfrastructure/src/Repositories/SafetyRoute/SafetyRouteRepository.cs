/*
 * Calls the safety-route REST service. Every method builds a URL on the configured base address,
 * adds a bearer header when a KeyCloak token is present, blocks on the HttpService call with
 * .Result, and rethrows any exception the response carries. The returned tasks are therefore
 * already complete when they reach the caller. Routes are created, read and deactivated through
 * both v1 and v2 endpoints, and v2 payloads are converted through MapperSafetyRoute.
 */
namespace Alteza.Mobile.Infrastructure.Repositories.SafetyRoute
{
    using Flurl;
    using Alteza.Mobile.Infrastructure.Entities;
    using Alteza.Mobile.Infrastructure.Mappers;
    using Alteza.Mobile.Model.Configuration;
    using Alteza.Mobile.Model.Dto;
    using Alteza.Mobile.Model.Login;
    using Alteza.Mobile.Model.SafetyRoute;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class SafetyRouteRepository : ISafetyRouteRepository
    {
        private readonly string urlSafetyRouteApi;

        public SafetyRouteRepository(ISettings settings)
        {
            this.urlSafetyRouteApi = HttpService.UrlServiceFormatter(settings.Services.SafetyRoute);
        }

        /// <summary>
        /// Whatever DriverId the caller set is overwritten with 1 before the model is mapped to the
        /// request body. The HTTP call is limited to a four-second timeout.
        /// </summary>
        public Task<SafetyRouteDto> CreateRouteV1(SafetyRouteModel safetyRouteModel, UserModel security)
        {
            safetyRouteModel.DriverId = 1;
            var data = new SafetyRouteDto();
            var timeout = TimeSpan.FromSeconds(4);
            var headers = new Dictionary<string, string>();
            // The token is checked only for null, so security, its Security model and
            // TokenKeyCloak must all be non-null or the method throws.
            if (security.Security.TokenKeyCloak.Token != null)
            {
                headers.Add("Authorization", "bearer " + security.Security.TokenKeyCloak.Token);
            }

            var httpResponse = HttpService.Post<SafetyRouteDto>(
                $"{this.urlSafetyRouteApi}/v1/SafetyRoute",
                MapperSafetyRoute.MapSafetyRoute(safetyRouteModel),
                headers,
                timeout).Result;

            if (httpResponse.IsException)
            {
                throw httpResponse.Exception;
            }

            // If the response has no body, the method returns an empty SafetyRouteDto instead of
            // null.
            if (httpResponse.Data != null)
            {
                return Task.FromResult(httpResponse.Data);
            }

            return Task.FromResult(data);
        }

        public Task<SafetyRouteDto> GetRoute(UserModel security, int idRoute)
        {
            var url = $"{this.urlSafetyRouteApi}/v1/SafetyRoute/{idRoute}";
            var timeout = TimeSpan.FromSeconds(4);
            var headers = new Dictionary<string, string>();
            if (security.Security.TokenKeyCloak.Token != null)
            {
                headers.Add("Authorization", "bearer " + security.Security.TokenKeyCloak.Token);
            }

            var httpResponse = HttpService.Get<SafetyRouteDto>(url, headers, timeout).Result;
            if (httpResponse.IsException)
            {
                throw httpResponse.Exception;
            }

            // Unlike CreateRouteV1, this method returns null when the response has no body.
            return Task.FromResult(httpResponse.Data);
        }

        /// <summary>
        /// This overload deactivates a route by its numeric id through v1. The string overload
        /// below does the same by service code through v2.
        /// </summary>
        public Task DeActivateRoute(UserModel security, int idRoute)
        {
            var url = $"{this.urlSafetyRouteApi}/v1/SafetyRoute/{idRoute}";
            var timeout = TimeSpan.FromSeconds(4);
            var headers = new Dictionary<string, string>();
            if (security.Security.TokenKeyCloak.Token != null)
            {
                headers.Add("Authorization", "bearer " + security.Security.TokenKeyCloak.Token);
            }

            var httpResponse = HttpService.Delete(
                url,
                headers,
                timeout).Result;

            if (httpResponse.IsException)
            {
                throw httpResponse.Exception;
            }

            return Task.FromResult(httpResponse.Data);
        }

        public Task DeActivateRoute(UserModel security, string serviceCode)
        {
            var url = $"{this.urlSafetyRouteApi}/v2/SafetyRoute/{serviceCode}";
            var timeout = TimeSpan.FromSeconds(4);
            var headers = new Dictionary<string, string>();
            if (security.Security.TokenKeyCloak.Token != null)
            {
                headers.Add("Authorization", "bearer " + security.Security.TokenKeyCloak.Token);
            }

            var httpResponse = HttpService.Delete(
                url,
                headers,
                timeout).Result;

            if (httpResponse.IsException)
            {
                throw httpResponse.Exception;
            }

            return Task.FromResult(httpResponse.Data);
        }

        /// <summary>
        /// This is an explicit interface implementation, so it can be called only through
        /// ISafetyRouteRepository.
        /// </summary>
        Task<List<SafetyRouteModel>> ISafetyRouteRepository.GetActiveRoutes(UserModel security, string physicalId, string driverId, bool lastSafetyRoute, string clientId)
        {
            var listSafetyRouteModel = new List<SafetyRouteModel>();
            var timeout = TimeSpan.FromSeconds(10);
            // SetQueryParams turns the string into a Flurl Url. Each SetQueryParam below changes
            // that same instance, which is why their return values are not kept.
            var url = $"{this.urlSafetyRouteApi}/v2/SafetyRoute"
                .SetQueryParams(new { enabled = true });
            if (!string.IsNullOrEmpty(physicalId))
            {
                // The physicalId argument is sent as the serviceCode parameter.
                url.SetQueryParam("serviceCode", physicalId);
            }

            if (!string.IsNullOrEmpty(driverId))
            {
                // The driverId argument is parsed as a short and sent as physicalId. Non-numeric
                // text throws FormatException, and a value above 32767 throws OverflowException.
                url.SetQueryParam("physicalId", short.Parse(driverId));
            }

            url.SetQueryParam("lastSafetyRoute", lastSafetyRoute);

            url.SetQueryParam("clientId", clientId);

            var headers = new Dictionary<string, string>();
            if (security.Security.TokenKeyCloak.Token != null)
            {
                headers.Add("Authorization", "bearer " + security.Security.TokenKeyCloak.Token);
            }

            // The service returns SafeModeDto items, which are converted to SafetyRouteModel. A
            // response with no body gives an empty list.
            var httpResponse = HttpService.Get<List<SafeModeDto>>(url, headers, timeout).Result;
            if (httpResponse.IsException)
            {
                throw httpResponse.Exception;
            }

            if (httpResponse.Data != null)
            {
                return Task.FromResult(MapperSafetyRoute.MapToModelList(httpResponse.Data));
            }

            return Task.FromResult(listSafetyRouteModel);
        }

        public Task<SafetyRouteAccessModel> GetServiceAccess(UserModel security)
        {
            // The user parameter comes from the signed-in user name.
            var url = $"{this.urlSafetyRouteApi}/v1/Access/"
                .SetQueryParams(new { user = security.Security.UserName });
            var timeout = TimeSpan.FromSeconds(4);
            var headers = new Dictionary<string, string>();
            if (security.Security.TokenKeyCloak.Token != null)
            {
                headers.Add("Authorization", "bearer " + security.Security.TokenKeyCloak.Token);
            }

            var httpResponse = HttpService.Get<SafetyRouteAccessModel>(url, headers, timeout).Result;
            var accessModel = httpResponse.Data;
            if (httpResponse.IsException)
            {
                throw httpResponse.Exception;
            }

            return Task.FromResult(accessModel);
        }

        public Task<SafetyRouteDto> CreateRouteV2(SafetyRouteModel safetyRouteModel, UserModel security)
        {
            // Creating a route through v2 allows 20 seconds. The client id sent is the customer id
            // as text.
            var timeout = TimeSpan.FromSeconds(20);
            var mapDto = MapperSafetyRoute.MapSafetyMode(safetyRouteModel);
            mapDto.ClientId = security.CustomerId.ToString();
            var headers = new Dictionary<string, string>();
            if (security.Security.TokenKeyCloak.Token != null)
            {
                headers.Add("Authorization", "bearer " + security.Security.TokenKeyCloak.Token);
            }

            var httpResponse = HttpService.Post<SafeModeDto>($"{this.urlSafetyRouteApi}/v2/SafetyRoute", mapDto, headers, timeout).Result;
            if (httpResponse.IsException)
            {
                throw httpResponse.Exception;
            }

            if (httpResponse.Data != null)
            {
                return Task.FromResult(MapperSafetyRoute.MapSafetyRouteDtos(httpResponse.Data));
            }

            // A 409 response with no body is treated as success. For example, a Conflict with an
            // empty body returns a DTO built from the request that was just sent. Any other empty
            // response throws.
            if (httpResponse.StatusCode == System.Net.HttpStatusCode.Conflict)
            {
                return Task.FromResult(MapperSafetyRoute.MapSafetyRouteDtos(mapDto));
            }

            throw new Exception("Unexpected Error");
        }

        /// <summary>
        /// Returns the notification settings list, or null when the response has no body.
        /// </summary>
        public Task<List<SafeyRouteNotificationsModel>> GetNotificationSettings(UserModel security)
        {
            var url = $"{this.urlSafetyRouteApi}/v1/NotificationSettings";
            var headers = new Dictionary<string, string>();
            if (security.Security.TokenKeyCloak.Token != null)
            {
                headers.Add("Authorization", "bearer " + security.Security.TokenKeyCloak.Token);
            }

            var timeout = TimeSpan.FromSeconds(10);
            var httpResponse = HttpService.Get<List<SafeyRouteNotificationsModel>>(url, headers, timeout).Result;
            var result = httpResponse.Data;
            if (httpResponse.IsException)
            {
                throw httpResponse.Exception;
            }

            return Task.FromResult(result);
        }
    }
}
