using Flurl;
using Newtonsoft.Json;
using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Infrastructure.Mappers;
using Alteza.Mobile.Model;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Model.Traffic;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;

namespace Alteza.Mobile.Infrastructure.Repositories.TrafficControl
{
    /// <summary>
    /// Wraps the place, geocode and directions services; every call blocks on .Result and rethrows
    /// the exception carried in the response.
    /// </summary>
    public class GooglePlacesRepository : IGooglePlacesRepository
    {
        private readonly string key;
        private readonly string UriGoogleDirection;
        private readonly string uriGooglePlaces;
        private readonly string uriGooglePlacesV2;
        private readonly string uriGooglePlacesAlteza;
        private readonly string urlGoogleCurrentLocation;
        private readonly string urlGooglePlacesDirect;

        public GooglePlacesRepository(ISettings settings)
        {
            uriGooglePlaces = HttpService.UrlServiceFormatter(settings.Services.GooglePlaces);
            uriGooglePlacesV2 = HttpService.UrlServiceFormatter(settings.Services.GooglePlacesV2);
            UriGoogleDirection = HttpService.UrlServiceFormatter(settings.Services.GoogleDirections);
            uriGooglePlacesAlteza = HttpService.UrlServiceFormatter(settings.Services.GooglePlacesAlteza);
            urlGoogleCurrentLocation = HttpService.UrlServiceFormatter(settings.Services.GoogleCurrentLocation);
            urlGooglePlacesDirect = HttpService.UrlServiceFormatter(settings.Services.GooglePlacesSearch);

            // The same key is sent as the key query parameter to the directions, geocode and
            // autocomplete endpoints.
            key = settings.WordText.ApiKeyCT;
        }

        /// <summary>
        /// Get list predictive
        /// </summary>
        /// <param name="predictiveText">Predictive Text</param>
        /// <returns></returns>
        public List<GooglePlacesModel> GetPlaces(string predictiveText)
        {
            var headers = new Dictionary<string, string>();
            // predictiveText is put into the query unencoded, so characters like & or # in it
            // would change the query.
            var response = HttpService.Get<GooglePlacesResponse>($"{uriGooglePlaces}?input={predictiveText}&type=3", headers).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            return MapperGooglePlaces.MapToEntity(response.Data);
        }
        public List<GooglePlacesModel> GetPlacesV2(string predictiveText)
        {
            PlacesRequest data = MapperGooglePlaces.SetDataToGoogle(predictiveText);

            // The body is read as a plain object and deserialized below, because the payload
            // arrives as JSON text with escaped newlines.
            RestHttpResponse<object> response = HttpService.Post<object>(uriGooglePlacesV2, data).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            if (response.Data == null)
            {
                throw new Exception("");
            }

            // Removes the two-character sequence backslash-n from the raw text before parsing.
            GooglePlacesResponse currentPredictionsResponse = JsonConvert.DeserializeObject<GooglePlacesResponse>(response.Data.ToString().Replace("\\n", ""));

            return MapperGooglePlaces.MapToEntity(currentPredictionsResponse);
        }
        /// <summary>
        /// Get route origin to destination
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="destination"></param>
        /// <returns></returns>
        public DirectionModel GetRouteOriginToDestination(string origin, string destination)
        {
            //OOD-2621 fix a problem of google api can not find an address
            origin = Regex.Replace(origin, @"[^a-zA-Z0-9_. ]+", "");
            // Strips every character outside letters, digits, underscore, dot and space, so
            // accents and commas are dropped too: "Calle 5, Nº 3" becomes "Calle 5 N 3".
            destination = Regex.Replace(destination, @"[^a-zA-Z0-9_. ]+", "");

            var headers = new Dictionary<string, string>();

            // SetQueryParams URL-encodes each value and returns a Url; the anonymous object's
            // property names become the parameter names.
            var url = UriGoogleDirection.SetQueryParams(new
            {
                origin,
                destination,
                key
            });

            var response = HttpService.Get<DirectionResponse>(url, headers).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            return MapperTrafficControl.MapDirectionModel(response.Data);
        }

        public DirectionModel GetRouteOriginToDestinationFromCoordinate(List<double> originCoordinate, List<double> destinationCoordinate)
        {
            // Expects at least two elements, latitude first; fewer throws
            // ArgumentOutOfRangeException. The comma swap turns a culture decimal like "4,61" into
            // "4.61".
            var hLatitude = originCoordinate[0].ToString().Replace(",", ".");
            var hLongitude = originCoordinate[1].ToString().Replace(",", ".");
            var origin = hLatitude + "," + hLongitude;

            var dLatitude = destinationCoordinate[0].ToString().Replace(",", ".");
            var dLongitude = destinationCoordinate[1].ToString().Replace(",", ".");
            var destination = dLatitude + "," + dLongitude;

            var headers = new Dictionary<string, string>();

            var url = UriGoogleDirection.SetQueryParams(new
            {
                origin,
                destination,
                key
            });

            var response = HttpService.Get<DirectionResponse>(url, headers).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            return MapperTrafficControl.MapDirectionModel(response.Data);
        }

        /// <summary>
        /// Get GooglePlaces Detail
        /// </summary>
        /// <param name="placeId"></param>
        /// <returns></returns>
        public GooglePlacesModel GetPlaceDetail(string placeId)
        {
            var headers = new Dictionary<string, string>();
            var response = HttpService.Get<GooglePlacesResponse>($"{uriGooglePlacesAlteza}/detail?placeid={placeId}&type=3", headers).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            // The response body is discarded; callers always get an empty model when no exception
            // is carried.
            return new GooglePlacesModel();
        }

        /// <summary>
        /// Get Location Place
        /// </summary>
        /// <param name="place_id"></param>
        /// <returns></returns>
        public System.Threading.Tasks.Task<GeocodeModel> GetLocationPlace(string place_id)
        {
            var result = new GeocodeModel();

            var url = urlGoogleCurrentLocation.SetQueryParams(new
            {
                placeid = place_id,
                key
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

            // Runs synchronously; the returned task is already completed.
            return System.Threading.Tasks.Task.FromResult(result);
        }

        public List<GooglePlacesModel> GetPlacesFromGoogle(string predictiveText)
        {
            var headers = new Dictionary<string, string>();
            var countries = "";
            var data = MapperGooglePlaces.SetDataToGoogle(predictiveText);
            // Encoded here and again by SetQueryParams, so the service receives a double-encoded
            // input.
            var encodedString = WebUtility.UrlEncode(data.Input);

            var url = $"{urlGooglePlacesDirect}/autocomplete/json?".SetQueryParams(new
            {
                input = encodedString,
                key,
                type = data.Languaje,
                sessionToken = data.SessionToken,
            });

            if (data.Countries != null && data.Countries.Count > 0)
            {
                foreach (var item in data.Countries)
                {
                    // Joins countries as "country:co|country:mx" for the components filter.
                    countries += countries == "" ? "country:" + item : "|country:" + item;
                }

                // SetQueryParam on a Url modifies it in place, so the return value is not needed.
                url.SetQueryParam("components", countries);
            }

            var response = HttpService.Get<GooglePlacesResponse>(url.ToString(), headers).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            if (response.Data == null)
            {
                // A missing body is treated as a failure rather than an empty list.
                throw new Exception("");
            }

            return MapperGooglePlaces.MapToEntity(response.Data);
        }
    }
}
