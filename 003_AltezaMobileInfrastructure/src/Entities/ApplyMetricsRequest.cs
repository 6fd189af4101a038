using System;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Metrics record sent to the back end; Latitude and Longitude are ints, so any fractional part
    /// of a coordinate cannot be kept here.
    /// </summary>
    public class ApplyMetricsRequest
    {
        public string Event { get; set; }

        public string ServiceCode { get; set; }

        public string Status { get; set; }

        public DateTime TimeIn { get; set; }

        public DateTime TimeEnd { get; set; }

        public string User { get; set; }

        public int DurationSeconds { get; set; }

        public string InterrogationType { get; set; }

        public string Source { get; set; }
        
        public int Latitude { get; set; }

        public int Longitude { get; set; }
        
        public DateTime LastReportDate { get; set; }
        
        /// <summary>
        /// PartitionKey, RowKey, Timestamp and ETag are serialized like every other field.
        /// </summary>
        public string PartitionKey { get; set; }
        
        public string RowKey { get; set; }
        
        public DateTime Timestamp { get; set; }
        
        public string ETag { get; set; }
    }
}
