/*
 * Converts a route DTO into a map Polyline drawn at a fixed width.
 */
using Alteza.Mobile.Model.Dto;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace Alteza.Mobile.Cross.Enriching
{
    public static class EnrichPolyline
    {
        private const float StrokeWidth = 5f;

        /// <summary>
        /// The route's line through its coordinates, in its colour (hex).
        /// </summary>
        public static Polyline EnrichLocationToPolyline(PolylineDto polylineDto)
        {
            // Color must be a hex string that Color.FromHex accepts, such as "#FF0000" for red.
            // The positions keep the DTO's order, so the line runs point to point in that order.
            var polyline = new Polyline { StrokeColor = Color.FromHex(polylineDto.Color), StrokeWidth = StrokeWidth };
            foreach (var coordinate in polylineDto.Position)
            {
                polyline.Positions.Add(new Position(coordinate.Latitude, coordinate.Longitude));
            }

            return polyline;
        }
    }
}
