using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Model.Alarm;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Traffic;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Alteza.Mobile.Infrastructure.Mappers
{
    /// <summary>
    /// Static mappers between traffic-control service responses and app models. Single-object
    /// mappers dereference their argument without a null check; list mappers return an empty
    /// collection for null or empty input.
    /// </summary>
    internal static class MapperTrafficControl
    {
        /// <summary>
        /// The service status code is not part of the response body, so the caller passes it in and
        /// it is copied onto the DTO unchanged.
        /// </summary>
        public static AssignRouteDto MapAssignRoute(AssignRouteResponse data, string statusCode)
        {
            return new AssignRouteDto()
            {
                CustomerId = data.CustomerId,
                Distance = data.Distance,
                Duration = data.Duration,
                EndPoint = MapPointModel(data.EndPoint),
                ServiceCode = data.ServiceCode,
                StartPoint = MapPointModel(data.StartPoint),
                UserName = data.UserNmae,
                StatusCode = statusCode,
                RouteId = data.RouteId,
                TripId = data.TripId
            };
        }

        public static DirectionModel MapDirectionModel(DirectionResponse data)
        {
            return new DirectionModel()
            {
                Status = data.Status,
                Routes = MapRoutes(data.Routes)
            };
        }

        public static AttributeModel MapDistanceOrDuration(DistanceOrDurationResponse data)
        {
            return new AttributeModel()
            {
                Text = data.Text,
                Value = data.Value
            };
        }

        /// <summary>
        /// Builds the same fields as MapAssignRoute but into a FinishRouteDto, so the two stay in
        /// step only if both are edited together.
        /// </summary>
        public static FinishRouteDto MapFinishRoute(AssignRouteResponse data, string statusCode)
        {
            return new FinishRouteDto()
            {
                CustomerId = data.CustomerId,
                Distance = data.Distance,
                Duration = data.Duration,
                EndPoint = MapPointModel(data.EndPoint),
                ServiceCode = data.ServiceCode,
                StartPoint = MapPointModel(data.StartPoint),
                UserName = data.UserNmae,
                StatusCode = statusCode,
                RouteId = data.RouteId,
                TripId = data.TripId
            };
        }
        /// <summary>
        /// The customer id is sent as text, so CustomerId.ToString() fixes the wire format; an id
        /// of 42 goes out as "42".
        /// </summary>
        public static AssignRouteRequest MapFinishRouteModel(AssignRouteDto assignRouteDto)
        {
            return new AssignRouteRequest()
            {
                CustomerId = assignRouteDto.CustomerId.ToString(),
                Distance = assignRouteDto.Distance,
                Duration = assignRouteDto.Duration,
                EndPoint = assignRouteDto.EndPoint,
                RouteId = assignRouteDto.RouteId,
                ServiceCode = assignRouteDto.ServiceCode,
                StartPoint = assignRouteDto.StartPoint,
                TripId = assignRouteDto.TripId,
                UserName = assignRouteDto.UserName
            };
        }

        public static GeocodeModel MapGeocodeModel(GeocodeResponse data)
        {
            return new GeocodeModel()
            {
                Results = MapLocationModel(data.Results),
                Status = data.Status
            };
        }

        /// <summary>
        /// Returns a fresh ObservableCollection that is never null, so bindings can attach to it
        /// even when the response has no legs.
        /// </summary>
        public static ObservableCollection<LegModel> MapLegs(List<LegResponse> legs)
        {
            ObservableCollection<LegModel> list = new ObservableCollection<LegModel>();

            // A null or empty leg list yields an empty collection rather than an exception.
            if (legs != null && legs.Count > 0)
            {
                foreach (LegResponse _leg in legs)
                {
                    list.Add(new LegModel
                    {
                        Distance = MapDistanceOrDuration(_leg.Distance),
                        Duration = MapDistanceOrDuration(_leg.Duration),
                        EndAddress = _leg.EndAddress,
                        StartAddress = _leg.StartAddress,
                        StartLocation = MapLocation(_leg.StartLocation),
                        EndLocation = MapLocation(_leg.EndLocation),
                        Steps = MapSteps(_leg.Steps)
                    });
                }
            }

            return list;
        }

        public static LocationModel MapLocation(LocationResponse data)
        {
            return new LocationModel()
            {
                Latitude = data.Latitude,
                Longitude = data.Longitude
            };
        }

        /// <summary>
        /// Each result needs Geometry, Location and ViewPort present; a missing one throws a
        /// NullReferenceException and aborts the whole mapping.
        /// </summary>
        public static ObservableCollection<ResultsLocationModel> MapLocationModel(List<ResultsLocationResponse> data)
        {
            ObservableCollection<ResultsLocationModel> list = new ObservableCollection<ResultsLocationModel>();

            if (data != null && data.Count > 0)
            {
                foreach (var _result in data)
                {
                    list.Add(new ResultsLocationModel()
                    {
                        FormattedAddress = _result.FormattedAddress,
                        PlaceId = _result.PlaceId,
                        Types = _result.Types,
                        Longitude = _result.Geometry.Location.Longitude,
                        Latitude = _result.Geometry.Location.Latitude,
                        LatitudeBounds = new List<double>() { _result.Geometry.ViewPort.NorthEast.Latitude, _result.Geometry.ViewPort.SouthEast.Latitude },
                        LongitudeBounds = new List<double>() { _result.Geometry.ViewPort.NorthEast.Longitude, _result.Geometry.ViewPort.SouthEast.Longitude }
                    });
                }
            }

            return list;
        }

        public static PointModel MapPointModel(PointResponse point)
        {
            return new PointModel()
            {
                Coordinates = point.Coordinates,
                Description = point.Description,
                Street = point.Street
            };
        }

        /// <summary>
        /// Routes and their nested legs and steps are all mapped through collection helpers that
        /// tolerate null, so a partial directions response still maps.
        /// </summary>
        public static ObservableCollection<RouteModel> MapRoutes(List<RouteResponse> routes)
        {
            ObservableCollection<RouteModel> list = new ObservableCollection<RouteModel>();

            if (routes != null && routes.Count > 0)
            {
                foreach (RouteResponse _route in routes)
                {
                    list.Add(new RouteModel
                    {
                        Legs = MapLegs(_route.Legs)
                    });
                }
            }

            return list;
        }

        public static ObservableCollection<StatusVehiclesModel> MapStatusVehicles(List<StatusVehiclesResponse> data)
        {
            ObservableCollection<StatusVehiclesModel> list = new ObservableCollection<StatusVehiclesModel>();

            // A null or empty status list gives an empty collection.
            if (data != null && data.Count > 0)
            {
                foreach (StatusVehiclesResponse _status in data)
                {
                    list.Add(new StatusVehiclesModel
                    {
                        RouteId = _status.IdRoute,
                        TripId = _status.IdTrip,
                        ServiceCode = _status.ServiceCode,
                        StateRoute = _status.State,
                        UserNameCreator = _status.UserName
                    });
                }
            }

            return list;
        }

        /// <summary>
        /// Both Distance and Duration of every step must be present, since MapDistanceOrDuration
        /// reads their fields without a null check.
        /// </summary>
        public static ObservableCollection<StepModel> MapSteps(List<StepResponse> steps)
        {
            ObservableCollection<StepModel> list = new ObservableCollection<StepModel>();

            if (steps != null && steps.Count > 0)
            {
                foreach (StepResponse _step in steps)
                {
                    list.Add(new StepModel()
                    {
                        Distance = MapDistanceOrDuration(_step.Distance),
                        Duration = MapDistanceOrDuration(_step.Duration),
                        StartLocation = MapLocation(_step.StartLocation),
                        EndLocation = MapLocation(_step.EndLocation)
                    });
                }
            }

            return list;
        }

        /// <summary>
        /// Builds the request from the chosen polyline. Polyline, its Distance, Duration and both
        /// locations, and Vehicle must all be set, or this throws.
        /// </summary>
        public static AssignRouteRequest MapTrafficControl(TrafficControlModelDto trafficControlModel)
        {
            return new AssignRouteRequest()
            {
                CustomerId = trafficControlModel.CustomerId.ToString(),
                Distance = trafficControlModel.Polyline.Distance.Value,
                Duration = trafficControlModel.Polyline.Duration.Value,
                ServiceCode = trafficControlModel.Vehicle.ServiceCode,
                UserName = trafficControlModel.UserName,
                EndPoint = new PointModel()
                {
                    Description = trafficControlModel.Destination,
                    Street = trafficControlModel.Destination,
                    Coordinates = new List<double>() { trafficControlModel.Polyline.EndLocation.Latitude, trafficControlModel.Polyline.EndLocation.Longitude }
                },
                StartPoint = new PointModel()
                {
                    Description = trafficControlModel.CurrentLocation,
                    Street = trafficControlModel.CurrentLocation,
                    Coordinates = new List<double>() { trafficControlModel.Polyline.StartLocation.Latitude, trafficControlModel.Polyline.StartLocation.Longitude }
                },
                UnitTimeZone = trafficControlModel.UnitTimeZone
            };
        }
    }
}
