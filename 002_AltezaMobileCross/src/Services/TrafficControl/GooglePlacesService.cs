using Alteza.Mobile.Infrastructure.Repositories.TrafficControl;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Traffic;
using Alteza.Mobile.Model.Vehicle;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.TrafficControl
{
    /// <summary>
    /// Turns the place repository's results into map polylines that carry route and event data for
    /// display.
    /// </summary>
    public class GooglePlacesService : IGooglePlacesService
    {
        private readonly IGooglePlacesRepository googlePlacesRepository;

        public GooglePlacesService(IGooglePlacesRepository googlePlacesRepository)
        {
            this.googlePlacesRepository = googlePlacesRepository;
        }

        public List<GooglePlacesModel> GetGooglePlaces(string predictiveText)
        {
            return googlePlacesRepository.GetPlaces(predictiveText);
        }

        public List<GooglePlacesModel> GetGooglePlacesV2(string predictiveText)
        {
            return googlePlacesRepository.GetPlacesV2(predictiveText);
        }

        public List<GooglePlacesModel> GetPlacesFromGoogle(string predictiveText)
        {
            return googlePlacesRepository.GetPlacesFromGoogle(predictiveText);
        }

        /// <summary>
        /// The route is built first and the event attached afterwards, so the event is set even
        /// when no route was found and the polyline has no positions.
        /// </summary>
        public async Task<PolylineExtendDto> GetPolylineRoute(string origin, string destination, EventModel eventModel)
        {
            PolylineExtendDto polyline = await GetPolylineRoute(origin, destination);
            polyline.Event = eventModel;
            return polyline;
        }

        public async Task<PolylineExtendDto> GetPolylineRouteFromCoordinate(List<double> origin, List<double> destination, EventModel eventModel)
        {
            PolylineExtendDto polyline = await GetPolylineRouteFromCoordinates(origin, destination);
            polyline.Event = eventModel;
            return polyline;
        }

        public DirectionModel GetRouteOriginToDestination(string origin, string destination)
        {
            return googlePlacesRepository.GetRouteOriginToDestination(origin, destination);
        }

        public DirectionModel GetRouteOriginToDestinationFromCoordinate(List<double> originCoordinate, List<double> destinationCoordinate)
        {
            return googlePlacesRepository.GetRouteOriginToDestinationFromCoordinate(originCoordinate, destinationCoordinate);
        }

        /// <summary>
        /// Returns a single-line polyline with an empty position list when either address is empty
        /// or no route comes back. Callers get an empty line, not null.
        /// </summary>
        private Task<PolylineExtendDto> GetPolylineRoute(string origin, string destination)
        {
            PolylineExtendDto polyline = new PolylineExtendDto
            {
                Color = "#253081",
                TypePolyline = TypePolyline.SINGLELINE,
                Position = new List<Model.Map.Coordinate>()
            };

            if (!string.IsNullOrEmpty(origin) && !string.IsNullOrEmpty(destination))
            {
                DirectionModel direction = GetRouteOriginToDestination(origin, destination);
                if (direction != null && direction.Routes.Any())
                {
                    // Takes the first route that has legs and, within it, the first leg that has
                    // steps. If no route has legs, FirstOrDefault returns null and the Legs access
                    // throws.
                    var leg = direction.Routes.FirstOrDefault(s => s.Legs.Any()).Legs.FirstOrDefault(s => s.Steps.Any());
                    polyline = MapPolyline(leg, origin, destination);
                }
            }
            return Task.FromResult(polyline);
        }

        /// <summary>
        /// Both lists must hold exactly two values, for example [lat, lng]. Any other count skips
        /// the lookup and returns the empty polyline.
        /// </summary>
        private Task<PolylineExtendDto> GetPolylineRouteFromCoordinates(List<double> origin, List<double> destination)
        {
            PolylineExtendDto polyline = new PolylineExtendDto
            {
                Color = "#253081",
                TypePolyline = TypePolyline.SINGLELINE,
                Position = new List<Model.Map.Coordinate>()
            };

            if (origin.Count == 2 && destination.Count == 2)
            {
                DirectionModel direction = GetRouteOriginToDestinationFromCoordinate(origin, destination);
                if (direction != null && direction.Routes.Any())
                {
                    var leg = direction.Routes.FirstOrDefault(s => s.Legs.Any()).Legs.FirstOrDefault(s => s.Steps.Any());
                    // Unlike the address overload, the labels come from the leg's own start and
                    // end addresses, because coordinates give no readable text.
                    polyline = MapPolyline(leg, leg.StartAddress, leg.EndAddress);
                }
            }
            return Task.FromResult(polyline);
        }

        /// <summary>
        /// Each step adds two points, its start and then its end, so a leg of 3 steps yields 6
        /// positions, with shared joints repeated.
        /// </summary>
        private PolylineExtendDto MapPolyline(LegModel legs, string origin, string destination)
        {
            PolylineExtendDto polyline = new PolylineExtendDto
            {
                Color = "#253081",
                TypePolyline = TypePolyline.SINGLELINE,
                Position = new List<Model.Map.Coordinate>()
            };

            foreach (var step in legs.Steps)
            {
                polyline.Position.Add(new Model.Map.Coordinate { Latitude = step.StartLocation.Latitude, Longitude = step.StartLocation.Longitude });
                polyline.Position.Add(new Model.Map.Coordinate { Latitude = step.EndLocation.Latitude, Longitude = step.EndLocation.Longitude });
            }

            polyline.EndLocation = legs.EndLocation;
            // The label is written onto the leg's own location object, because the polyline holds
            // that same reference rather than a copy.
            polyline.EndLocation.Address = destination;

            polyline.StartLocation = legs.StartLocation;
            polyline.StartLocation.Address = origin;

            polyline.Distance = legs.Distance;
            polyline.Duration = legs.Duration;

            return polyline;
        }

        public Task<GeocodeModel> GetLocationPlace(string placeId)
        {
            return googlePlacesRepository.GetLocationPlace(placeId);
        }
    }
}
