using System.Collections.Generic;
using System.Linq;
using Alteza.Mobile.Model.Enumerations;

namespace Alteza.Mobile.Model.VehicleRoute
{
    /// <summary>
    /// Today's route of a vehicle, as segments, with its totals.
    /// </summary>
    public class VehicleRouteModel
    {
        public List<VehicleRouteEventModel> VehicleRoutesEvents { get; set; }

        /// <summary>
        /// Minutes spent in moving segments.
        /// </summary>
        public double TimeOnTrack => Segments.Where(x => x.State == VehicleState.OnMoving).Sum(x => x.TimeTm);

        /// <summary>
        /// Minutes spent in every other segment.
        /// </summary>
        public double TimeOnParking => Segments.Where(x => x.State != VehicleState.OnMoving).Sum(x => x.TimeTm);

        public double Distance => Segments.Sum(x => x.Distance);

        IEnumerable<VehicleRouteEventModel> Segments => VehicleRoutesEvents ?? Enumerable.Empty<VehicleRouteEventModel>();
    }
}
