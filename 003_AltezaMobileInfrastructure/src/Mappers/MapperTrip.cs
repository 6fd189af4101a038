using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Map;
using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Mappers
{
    internal static class MapperTrip
    {
        /// <summary>
        /// Converts road-snapped points into DTOs that keep OriginalIndex, so each snapped point
        /// can be matched back to the input point it came from.
        /// </summary>
        public static List<PointDto> MapToEntity(GoogleSnappedResponse googleSnappedResponse)
        {
            var snappedPoints = new List<PointDto>();
            // A response with no snapped points gives an empty list. The response object itself
            // must not be null.
            if (googleSnappedResponse.SnappedPoints != null)
            {
                foreach (TripSnapPointResponse snapPoint in googleSnappedResponse.SnappedPoints)
                {
                    var point = new PointDto
                    {
                        Location = new Coordinate
                        {
                            Latitude = snapPoint.Location.Latitude,
                            Longitude = snapPoint.Location.Longitude,
                        },
                        OriginalIndex = snapPoint.OriginalIndex
                    };
                    snappedPoints.Add(point);
                }
            }
            return snappedPoints;
        }
    }
}
