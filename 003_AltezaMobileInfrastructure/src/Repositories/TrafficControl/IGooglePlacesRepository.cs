using System.Collections.Generic;
using System.Threading.Tasks;
using Alteza.Mobile.Model.Traffic;

namespace Alteza.Mobile.Infrastructure.Repositories.TrafficControl
{
    /// <summary>
    /// Place search and routing. Most members are synchronous, so callers block until the lookup
    /// returns; only GetLocationPlace is awaitable.
    /// </summary>
    public interface IGooglePlacesRepository
    {
        /// <summary>
        /// GetPlaces, GetPlacesV2 and GetPlacesFromGoogle all search by predictive text and return
        /// the same model.
        /// </summary>
        List<GooglePlacesModel> GetPlaces(string predictiveText);

        List<GooglePlacesModel> GetPlacesV2(string predictiveText);

        DirectionModel GetRouteOriginToDestination(string origin, string destination);

        /// <summary>
        /// Each coordinate is passed as a list of doubles, so callers must agree with the
        /// implementation on their order.
        /// </summary>
        DirectionModel GetRouteOriginToDestinationFromCoordinate(List<double> originCoordinate,
            List<double> destinationCoordinate);

        GooglePlacesModel GetPlaceDetail(string placeId);

        Task<GeocodeModel> GetLocationPlace(string placeId);

        List<GooglePlacesModel> GetPlacesFromGoogle(string predictiveText);
    }
}
