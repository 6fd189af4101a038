/*
 * Maps each vehicle to a Coordinate holding its latitude and longitude, keeps the input order and
 * returns the results as a new list.
 */
using System.Collections.Generic;
using System.Linq;
using Alteza.Mobile.Model.Map;
using Alteza.Mobile.Model.Vehicle;

namespace Alteza.Mobile.Cross.Helpers.Map
{
    public static class FlyweightLocation
    {
        /// <summary>
        /// The vehicles' positions as coordinates.
        /// </summary>
        public static List<Coordinate> ConvertLocationToCoordinate(IEnumerable<EventModel> vehicles)
        {
            return vehicles.Select(x => new Coordinate { Latitude = x.Latitude, Longitude = x.Longitude }).ToList();
        }
    }
}
