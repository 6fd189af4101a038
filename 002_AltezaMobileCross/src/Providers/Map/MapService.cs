using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Alteza.Mobile.Cross.Enriching;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Vehicle;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Internals;
using Coordinate = Alteza.Mobile.Model.Map.Coordinate;

namespace Alteza.Mobile.Cross.Providers.Map;

public class MapService : IMapService
{
    public MapService()
    {
    }

    public Pin GetPin(double latitude, double longitude)
    {
        return EnrichPin.EnrichLocationToPin(latitude, longitude);
    }

    public ObservableCollection<Pin> GetPins(IEnumerable<EventModel> vehicles)
    {
        return EnrichPin.EnrichLocationToPin(vehicles.ToList());
    }

    public ObservableCollection<Pin> GetPins(List<Coordinate> coordinates)
    {
        return GetPins(coordinates, null, null);
    }

    public ObservableCollection<Pin> GetPins(List<Coordinate> coordinates, string startAddress, string endAddress)
    {
        var coords = new List<Coordinate>();

        // Only the first and last coordinates become pins; a list of one or none passes through
        // unchanged.
        if (coordinates.Count > 1)
        {
            coords.Add(coordinates.First());
            coords.Add(coordinates.Last());
        }
        else
        {
            coords.AddRange(coordinates.ToArray());
        }

        return EnrichPin.EnrichLocationToPin(coords, startAddress, endAddress);
    }

    public ObservableCollection<Pin> GetPinsGeneric(List<Coordinate> coordinates, string pinIcon, string label)
    {
        var coords = new List<Coordinate>();

        if (coordinates.Count > 1)
        {
            coords.Add(coordinates.First());
            coords.Add(coordinates.Last());
        }
        else
        {
            coords.AddRange(coordinates.ToArray());
        }

        return EnrichPin.EnrichLocationToPinGeneric(coords, pinIcon, label);
    }

    public Polyline GetPolyline(PolylineDto polylineDto)
    {
        return EnrichPolyline.EnrichLocationToPolyline(polylineDto);
    }

    /// <summary>
    /// Pins are matched by Label against the vehicle's DisplayName; vehicles without a pin are
    /// skipped and no pin is added or removed. When two pins share a label, only the first is
    /// updated.
    /// </summary>
    public Task UpdatePins(IEnumerable<EventModel> vehicles, ObservableCollection<Pin> pines)
    {
        if (vehicles != null && vehicles.Any())
        {
            vehicles.ForEach(x =>
            {
                var pinie = pines.FirstOrDefault(y => y.Label == x.DisplayName);
                if (pinie != null)
                {
                    pinie.Icon = EnrichPin.IconState(x.State, x.WayDirection);
                    pinie.Position = new Position(x.Latitude, x.Longitude);
                    pinie.Address = EnrichPin.CutAddress(x.FullAddress);
                }
            });
        }

        return Task.CompletedTask;
    }

    public Pin GetDestinationPin(Coordinate coordinate, string endAddress)
    {
        return EnrichPin.EnrichLocationToPin(coordinate, endAddress);
    }
}
