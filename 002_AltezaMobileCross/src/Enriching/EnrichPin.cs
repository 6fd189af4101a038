using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alteza.Mobile.Cross.Converters;
using Alteza.Mobile.Cross.Resources;
using Alteza.Mobile.Model.Alarm;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Vehicle;
using Xamarin.Forms.GoogleMaps;
using Coordinate = Alteza.Mobile.Model.Map.Coordinate;

namespace Alteza.Mobile.Cross.Enriching
{
    /// <summary>
    /// Builds map pins from vehicles, coordinates and alarms.
    /// </summary>
    public static class EnrichPin
    {
        private const int AddressLength = 40;

        /// <summary>
        /// A pin without label at the position, such as the user's own location.
        /// </summary>
        public static Pin EnrichLocationToPin(double latitude, double longitude)
        {
            return new Pin { Label = string.Empty, Position = new Position(latitude, longitude) };
        }

        /// <summary>
        /// One pin per vehicle, labelled with its display name, which is how UpdatePins finds it.
        /// </summary>
        public static ObservableCollection<Pin> EnrichLocationToPin(List<EventModel> vehicles)
        {
            return new ObservableCollection<Pin>(vehicles.Select(x => new Pin
            {
                Label = x.DisplayName,
                Address = CutAddress(x.FullAddress),
                Position = new Position(x.Latitude, x.Longitude),
                Icon = IconState(x.State, x.WayDirection)
            }));
        }

        /// <summary>
        /// The start and end of a route: the first coordinate with the start address and, when
        /// there is more than one, the last with the end address.
        /// </summary>
        public static ObservableCollection<Pin> EnrichLocationToPin(List<Coordinate> coordinates, string startAddress, string endAddress)
        {
            var pins = new ObservableCollection<Pin>();
            if (coordinates.Any())
            {
                pins.Add(new Pin { Label = AppResources.strStartPoint, Address = startAddress, Position = new Position(coordinates.First().Latitude, coordinates.First().Longitude) });
            }

            if (coordinates.Count > 1)
            {
                pins.Add(EnrichLocationToPin(coordinates.Last(), endAddress));
            }

            return pins;
        }

        public static Pin EnrichLocationToPin(Coordinate coordinate, string endAddress)
        {
            return new Pin { Label = AppResources.strEndPoint, Address = endAddress, Position = new Position(coordinate.Latitude, coordinate.Longitude) };
        }

        /// <summary>
        /// Every coordinate with the same label, and the icon when one is named.
        /// </summary>
        public static ObservableCollection<Pin> EnrichLocationToPinGeneric(List<Coordinate> coordinates, string pinIcon, string label)
        {
            return new ObservableCollection<Pin>(coordinates.Select(x => new Pin
            {
                Label = label ?? string.Empty,
                Position = new Position(x.Latitude, x.Longitude),
                Icon = string.IsNullOrEmpty(pinIcon) ? null : BitmapDescriptorFactory.FromBundle(pinIcon)
            }));
        }

        /// <summary>
        /// One pin per alarm of the group, at its coordinates, labelled with the group's
        /// description.
        /// </summary>
        public static ObservableCollection<Pin> EnrichLocationAlarmGroup(AlarmModelV2 alarm)
        {
            return new ObservableCollection<Pin>(alarm.Detail.Alarms.Select(x => new Pin
            {
                Label = alarm.Description ?? string.Empty,
                Address = CutAddress(x.Address),
                Position = new Position(x.Coordinates.Latitude, x.Coordinates.Longitude)
            }));
        }

        /// <summary>
        /// The pin icon of the vehicle's state, as the list's map icon shows it; the way the
        /// vehicle heads does not change the icon.
        /// </summary>
        public static BitmapDescriptor IconState(VehicleState state, string wayDirection)
        {
            return (BitmapDescriptor)new StateToMapImageConverter().Convert(state, typeof(BitmapDescriptor), null, null);
        }

        /// <summary>
        /// Addresses longer than 40 characters are cut there and end in "...".
        /// </summary>
        public static string CutAddress(string address)
        {
            if (string.IsNullOrEmpty(address) || address.Length <= AddressLength)
                return address;

            return address.Substring(0, AddressLength) + "...";
        }
    }
}
