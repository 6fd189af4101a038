using System;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Alarm as carried in a message; Users is an array and Priority a short, so the payload must
    /// fit those types.
    /// </summary>
    public class AlarmMessageResponse
    {
        public string Address { get; set; }

        public bool AttentionRequired { get; set; }

        public int CustomerId { get; set; }

        public string Description { get; set; }

        public int EventCode { get; set; }

        public DateTime EventDate { get; set; }

        public string AlarmId { get; set; }

        public CoordinateResponse Location { get; set; }

        public string Messages { get; set; }

        public string ServiceCode { get; set; }

        public string Title { get; set; }

        public AlarmTypeResponse Type { get; set; }

        public string TypeName { get; set; }

        public string[] Users { get; set; }

        public string CorrelationId { get; set; }

        /// <summary>
        /// Deserialization fails if the value is beyond the range of a short.
        /// </summary>
        public short Priority { get; set; }
    }
}
