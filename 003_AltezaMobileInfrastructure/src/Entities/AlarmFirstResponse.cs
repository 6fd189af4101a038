using System;

namespace Alteza.Mobile.Infrastructure.Entities
{
    public class AlarmFirstResponse
    {
        public string AlarmId { get; set; }

        public DateTime EventDate { get; set; }

        public string Address { get; set; }

        /// <summary>
        /// Location of the first alarm event.
        /// </summary>
        public CoordinateResponse Coordinates { get; set; }
    }
}
