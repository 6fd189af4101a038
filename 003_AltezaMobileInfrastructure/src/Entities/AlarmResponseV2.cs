using System;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Compact alarm shape that carries the type only as a numeric id, with detail and status as
    /// nested objects.
    /// </summary>
    public class AlarmResponseV2
    {
        public string ServiceCode { get; set; }
        public string Description { get; set; }
        public DateTime EventDate { get; set; }
        public string Address { get; set; }
        public bool Read { get; set; }
        public short TypeId { get; set; }
        public bool AttentionRequired { get; set; }
        public short Priority { get; set; }
        /// <summary>
        /// Short, so a count above 32767 cannot be read into it.
        /// </summary>
        public short QuantityChild { get; set; }

        public AlarmDetailResponse Detail { get; set; }
        public AlarmDetailStatusResponse DetailStatus { get; set; }
    }
}
