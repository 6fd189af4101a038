using System;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Minimal alarm shape for placing a marker on a map, tied to its alarm by id and correlation
    /// id.
    /// </summary>
    public class AlarmMapResponse
    {
        public string AlarmId { get; set; }

        public string CorrelationId { get; set; }

        public DateTime EventDate { get; set; }

        public string Address { get; set; }

        public CoordinateResponse Coordinates { get; set; }
    }
}
