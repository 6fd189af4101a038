using Alteza.Mobile.Model.Contact;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.SafetyRoute;
using Alteza.Mobile.Model.Traffic;
using System.Collections.Generic;
using System.Linq;

namespace Alteza.Mobile.Infrastructure.Mappers
{
    /// <summary>
    /// Converts between the safe-trip model and two transfer shapes: the flat SafetyRouteDto and
    /// the nested SafeModeDto.
    /// </summary>
    internal static class MapperSafetyRoute
    {
        public static SafetyRouteDto MapSafetyRoute(SafetyRouteModel data)
        {
            var routeDto = new SafetyRouteDto
            {
                PhysicalId = data.PhysicalId,
                IsDriver = data.IsDriver,
                OriginAddress = data.OriginAddress,
                OriginLatitude = data.OriginLatitud,
                OriginLongitude = data.OriginLongitud,
                ArrivalAddress = data.ArrivalAddress,
                ArrivalLatitude = data.ArrivalLatitude,
                ArrivalLongitude = data.ArrivalLongitude,
                SafetyWord = data.SafeWord,
                ExpectedTime = data.Duration.Value,
                ExpectedDistance = data.Distance.Value,
                DriverName = data.DriverName,
                DriverTelephone = data.DriverTelephone,
                DriverIdentification = data.DriverIdentification,
                DriverId = data.DriverId,
                EmergencyContacts = MapContactsList(data.Contacts)
            };
            return routeDto;
        }

        public static SafetyRouteModel MapToModel(SafetyRouteDto data)
        {
            var routeDto = new SafetyRouteModel
            {
                PhysicalId = data.PhysicalId,
                IsDriver = data.IsDriver,
                OriginAddress = data.OriginAddress,
                OriginLatitud = data.OriginLatitude,
                OriginLongitud = data.OriginLongitude,
                ArrivalAddress = data.ArrivalAddress,
                ArrivalLatitude = data.ArrivalLatitude,
                ArrivalLongitude = data.ArrivalLongitude,
                SafeWord = data.SafetyWord,
                Duration = new AttributeModel { Text = "", Value = data.ExpectedTime },
                Distance = new AttributeModel { Text = "", Value = (int)data.ExpectedDistance },
                DriverName = data.DriverName,
                DriverTelephone = data.DriverTelephone,
                ActiveService = data.Status != SafetyRouteState.Deactivated,
                ServiceId = data.Id,
                DriverIdentification = data.DriverIdentification,
                DriverId = data.DriverId,
                Contacts = MapEmergencyContactsList(data.EmergencyContacts)
            };
            return routeDto;
        }

        public static List<SafetyRouteModel> MapToModelList(List<SafetyRouteDto> response)
        {
            var list = new List<SafetyRouteModel>();
            // A null or empty list gives an empty list.
            if (response != null && response.Any())
            {
                foreach (var models in response)
                {
                    list.Add(MapToModel(models));
                }
            }

            return list;
        }

        public static SafetyRouteContactDto MapSafetyRouteContact(UserContactModel data)
        {
            var routeDto = new SafetyRouteContactDto
            {
                Id = data.Id,
                Name = data.Name,
                Email = data.Email,
                Telephone = data.Phone
            };
            return routeDto;
        }

        public static List<SafetyRouteContactDto> MapContactsList(List<UserContactModel> data)
        {
            var list = new List<SafetyRouteContactDto>();
            if (data != null && data.Any())
            {
                foreach (var contacts in data)
                {
                    list.Add(MapSafetyRouteContact(contacts));
                }
            }

            return list;
        }

        public static List<UserContactModel> MapEmergencyContactsList(List<SafetyRouteContactDto> data)
        {
            var list = new List<UserContactModel>();
            if (data != null && data.Any())
            {
                foreach (var contacts in data)
                {
                    list.Add(MapEmergencyContact(contacts));
                }
            }

            return list;
        }

        public static UserContactModel MapEmergencyContact(SafetyRouteContactDto data)
        {
            var userModel = new UserContactModel
            {
                Id = data.Id,
                Name = data.Name,
                Email = data.Email,
                Phone = data.Telephone
            };
            return userModel;
        }

        /// <summary>
        /// ServiceCode carries the PhysicalId. Route and Driver are left null when their required
        /// fields are missing, while the contacts and notifications lists are always set, possibly
        /// empty.
        /// </summary>
        public static SafeModeDto MapSafetyMode(SafetyRouteModel data)
        {
            var routeDto = new SafeModeDto
            {
                ServiceCode = data.PhysicalId,
            };

            // ref is passed but the reference is never reassigned; only the properties of the
            // existing instance are set.
            MapRoute(data, ref routeDto);
            MapDriver(data, ref routeDto);
            routeDto.EmergencyContacts = MapContactsList(data.Contacts);
            routeDto.Notifications = MapNotificationsList(data.Notifications);

            return routeDto;
        }

        private static void MapRoute(SafetyRouteModel data, ref SafeModeDto safeModeDto)
        {
            // A route is sent only when both addresses are present. When it is, Duration and
            // Distance must be non-null.
            if (!string.IsNullOrEmpty(data.OriginAddress) && !string.IsNullOrEmpty(data.ArrivalAddress))
            {
                var routeDto = new SafeModeRouteDto();
                safeModeDto.Route = routeDto;
                routeDto.Origin = new SafetyRouteDirectionDto()
                {
                    Address = data.OriginAddress,
                    Latitude = data.OriginLatitud,
                    Longitude = data.OriginLongitud,
                };
                routeDto.Destination = new SafetyRouteDirectionDto()
                {
                    Address = data.ArrivalAddress,
                    Latitude = data.ArrivalLatitude,
                    Longitude = data.ArrivalLongitude,
                };
                routeDto.ExpectedTime = data.Duration.Value;
                routeDto.ExpectedDistance = data.Distance.Value;
            }
        }

        private static void MapDriver(SafetyRouteModel data, ref SafeModeDto safeModeDto)
        {
            // A driver is sent only when both name and telephone are present; a missing
            // identification becomes an empty string.
            if (!string.IsNullOrEmpty(data.DriverName) && !string.IsNullOrEmpty(data.DriverTelephone))
            {

                safeModeDto.Driver = new SafeModeDriver()
                {
                    Name = data.DriverName,
                    Telephone = data.DriverTelephone,
                    Identification = string.IsNullOrEmpty(data.DriverIdentification) ? "" : data.DriverIdentification,
                    DriverId = 1
                };
            }
        }

        public static List<SafeModeNotificationDto> MapNotificationsList(List<Model.SafetyRoute.SafeyRouteNotificationsModel> data)
        {
            var list = new List<SafeModeNotificationDto>();
            if (data != null && data.Any())
            {
                foreach (var item in data)
                {
                    list.Add(new SafeModeNotificationDto
                    {
                        Key = item.Key,
                        Value = item.Value,
                        Configuration = item.NotifyConfiguration
                    });
                }
            }

            return list;
        }

        /// <summary>
        /// IsDriver and SafetyWord are fixed to false and empty because SafeModeDto has no such
        /// fields.
        /// </summary>
        public static SafetyRouteDto MapSafetyRouteDtos(SafeModeDto data)
        {
            var routeDto = new SafetyRouteDto
            {
                PhysicalId = data.ServiceCode,
                IsDriver = false,
                SafetyWord = string.Empty,
            };

            // A non-null Route is assumed to have both Origin and Destination set; either one
            // being null throws.
            if (data.Route != null)
            {
                routeDto.OriginAddress = data.Route.Origin.Address;
                routeDto.OriginLatitude = data.Route.Origin.Latitude;
                routeDto.OriginLongitude = data.Route.Origin.Longitude;
                routeDto.ArrivalAddress = data.Route.Destination.Address;
                routeDto.ArrivalLatitude = data.Route.Destination.Latitude;
                routeDto.ArrivalLongitude = data.Route.Destination.Longitude;
                routeDto.ExpectedTime = data.Route.ExpectedTime;
                routeDto.ExpectedDistance = data.Route.ExpectedDistance;
            }
            if (data.Driver != null)
            {
                routeDto.DriverName = data.Driver.Name;
                routeDto.DriverTelephone = data.Driver.Telephone;
                routeDto.DriverIdentification = data.Driver.Identification;
                routeDto.DriverId = data.Driver.DriverId;
            }
            // The contact list is shared with the source, so a change to one is seen in the other.
            if (data.EmergencyContacts != null)
            {
                routeDto.EmergencyContacts = data.EmergencyContacts;
            }

            return routeDto;
        }
        /// <summary>
        /// This overload takes SafeModeDto and is chosen by the argument type; a null or empty
        /// input gives an empty list.
        /// </summary>
        public static List<SafetyRouteModel> MapToModelList(List<SafeModeDto> response)
        {
            var list = new List<SafetyRouteModel>();
            if (response != null && response.Any())
            {
                foreach (var models in response)
                {
                    list.Add(MapToModel(models));
                }
            }

            return list;
        }

        public static SafetyRouteModel MapToModel(SafeModeDto data)
        {
            var routeDto = new SafetyRouteModel
            {
                PhysicalId = data.ServiceCode,
                IsDriver = false,
                SafeWord = string.Empty,
                ServiceId = data.Id,
                ActiveService = data.Status != SafetyRouteState.Deactivated.ToString()
            };

            if (data.Route != null)
            {
                routeDto.OriginAddress = data.Route.Origin.Address;
                routeDto.OriginLatitud = data.Route.Origin.Latitude;
                routeDto.OriginLongitud = data.Route.Origin.Longitude;
                routeDto.ArrivalAddress = data.Route.Destination.Address;
                routeDto.ArrivalLatitude = data.Route.Destination.Latitude;
                routeDto.ArrivalLongitude = data.Route.Destination.Longitude;
                // Duration and Distance stay unset when Route is null, so code that reads .Value
                // must check them first.
                routeDto.Duration = new AttributeModel { Text = "", Value = data.Route.ExpectedTime };
                routeDto.Distance = new AttributeModel { Text = "", Value = (int)data.Route.ExpectedDistance };
            }
            if (data.Driver != null)
            {
                routeDto.DriverName = data.Driver.Name;
                routeDto.DriverTelephone = data.Driver.Telephone;
                routeDto.DriverIdentification = data.Driver.Identification;
                routeDto.DriverId = data.Driver.DriverId;
            }
            // Each optional section is mapped only when present, so the matching model property
            // keeps its default otherwise.
            if (data.EmergencyContacts != null)
            {
                routeDto.Contacts = MapEmergencyContactsList(data.EmergencyContacts);
            }
            if (data.Notifications != null)
            {
                routeDto.Notifications = MapNotificationsList(data.Notifications);
            }
            if (data.LocationEvent != null)
            {
                routeDto.LastLocation = MapLastLocation(data.LocationEvent);
            }
            
            return routeDto;
        }

        /// <summary>
        /// NotifyConfiguration is not carried back; only Key and Value reach the model.
        /// </summary>
        public static List<SafeyRouteNotificationsModel> MapNotificationsList(List<SafeModeNotificationDto> data)
        {
            var list = new List<SafeyRouteNotificationsModel>();
            if (data != null && data.Any())
            {
                foreach (var item in data)
                {
                    list.Add(new SafeyRouteNotificationsModel
                    {
                        Key = item.Key,
                        Value = item.Value
                    });
                }
            }

            return list;
        }

        /// <summary>
        /// This is a straight field copy; the caller has already rejected a null event.
        /// </summary>
        private static SafeModeLastLocationModel MapLastLocation(SafeModeLastLocationDto data)
        {
            var cda = new SafeModeLastLocationModel
            {
                Address = data.Address,
                AddressTown = data.AddressTown,
                ArrivalDistance = data.ArrivalDistance,
                ArrivalTime = data.ArrivalTime,
                DetourDistance = data.DetourDistance,
                DetourTime = data.DetourTime,
                EventType = data.EventType,
                GenerationDate = data.GenerationDate,
                GenerationDateGMT = data.GenerationDateGMT,
                Ignition = data.Ignition,
                Latitude = data.Latitude,
                Longitude = data.Longitude,
                Speed = data.Speed,
                State = data.State,
                VehicleState = data.VehicleState
            };

            return cda;
        }
    }
}
