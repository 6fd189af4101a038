using System;
using System.Collections.Generic;
using System.Linq;

namespace Alteza.Mobile.Cross.Helpers.Map
{
    /// <summary>
    /// Arithmetic for framing points on the map.
    /// </summary>
    public static class Functions
    {
        private const double EarthRadiusKm = 6371;
        private const double EarthCircumferenceKm = 40075;

        public static double GetAveragePoints(List<double> points)
        {
            return points.Average();
        }

        /// <summary>
        /// Kilometres across the diagonal of the box that holds every point.
        /// </summary>
        public static double GetDistance(List<double> latitudes, List<double> longitudes)
        {
            double lat1 = ToRadians(latitudes.Min()), lat2 = ToRadians(latitudes.Max());
            double dLat = lat2 - lat1;
            double dLng = ToRadians(longitudes.Max() - longitudes.Min());
            double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin(dLng / 2), 2);
            return 2 * EarthRadiusKm * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }

        /// <summary>
        /// Map zoom level at which the distance fills the screen: each level halves the span,
        /// from the whole equator at level 0, kept between 1 and 18.
        /// </summary>
        public static double GetZoom(double distance)
        {
            return Math.Max(1, Math.Min(18, Math.Log(EarthCircumferenceKm / distance, 2)));
        }

        private static double ToRadians(double degrees) => degrees * Math.PI / 180;
    }
}
