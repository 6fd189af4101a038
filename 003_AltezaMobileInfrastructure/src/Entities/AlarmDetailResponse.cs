using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    public class AlarmDetailResponse
    {
        /// <summary>
        /// First and Last hold the endpoints of the alarm sequence; Alarms holds the points in
        /// between.
        /// </summary>
        public AlarmFirstResponse First { get; set; }

        public AlarmLastResponse Last { get; set; }

        public List<AlarmMapResponse> Alarms { get; set; }
    }
}
