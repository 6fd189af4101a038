/*
 * Contract for place search and routing: text predictions, geocoding a place id, and route
 * polylines between two points for a vehicle event.
 */
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Traffic;
using Alteza.Mobile.Model.Vehicle;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.TrafficControl
{
    public interface IGooglePlacesService
    {
        /// <summary>
        /// The three prediction methods are synchronous and return lists directly, unlike the
        /// routing and geocoding calls.
        /// </summary>
        List<GooglePlacesModel> GetGooglePlaces(string predictiveText);
        List<GooglePlacesModel> GetGooglePlacesV2(string predictiveText);
        Task<PolylineExtendDto> GetPolylineRoute(string origin, string destination, EventModel eventModel);
        /// <summary>
        /// Same as the string version, except that origin and destination are lists of doubles.
        /// </summary>
        Task<PolylineExtendDto> GetPolylineRouteFromCoordinate(List<double> origin, List<double> destination, EventModel eventModel);
        Task<GeocodeModel> GetLocationPlace(string placeId);
        List<GooglePlacesModel> GetPlacesFromGoogle(string predictiveText);
    }
}
