/*
 * Declares how map views get their pins and route polylines: from vehicle events, from bare
 * coordinates, or from a single latitude and longitude.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Vehicle;
using Xamarin.Forms.GoogleMaps;
using Coordinate = Alteza.Mobile.Model.Map.Coordinate;

namespace Alteza.Mobile.Cross.Providers.Map
{
    /// <summary>
    /// Builds the map's pins and polylines from vehicles and coordinates.
    /// </summary>
    public interface IMapService
    {
        Pin GetPin(double latitude, double longitude);
        ObservableCollection<Pin> GetPins(IEnumerable<EventModel> vehicles);
        ObservableCollection<Pin> GetPins(List<Coordinate> coordinates);
        ObservableCollection<Pin> GetPins(List<Coordinate> coordinates, string startAddress, string endAddress);
        ObservableCollection<Pin> GetPinsGeneric(List<Coordinate> coordinates, string pinIcon, string label);
        Polyline GetPolyline(PolylineDto polylineDto);
        /// <summary>
        /// Unlike the GetPins overloads, this takes an existing pin collection alongside the
        /// vehicles and returns only a Task, not new pins.
        /// </summary>
        Task UpdatePins(IEnumerable<EventModel> vehicles, ObservableCollection<Pin> pines);
    }
}
