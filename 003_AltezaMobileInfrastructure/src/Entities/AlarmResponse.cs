using Alteza.Mobile.Model.Enumerations;
using System;
using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Full alarm record with its annotations, extra key/value data and status; LastModified stays
    /// null when the server sends none.
    /// </summary>
    public class AlarmResponse
    {
        public string Address { get; set; }

        public List<AnnotationResponse> Annotations { get; set; }

        public bool AttentionRequired { get; set; }

        public List<InfoResponse> Data { get; set; }

        public bool Deleted { get; set; }

        public string Description { get; set; }

        public DateTime EventDate { get; set; }

        public string Id { get; set; }

        /// <summary>
        /// Nullable, so a missing value is told apart from a real date.
        /// </summary>
        public DateTime? LastModified { get; set; }

        public CoordinateResponse Location { get; set; }

        public string Message { get; set; }

        public bool Read { get; set; }

        public string ServiceCode { get; set; }

        public AlarmStatus Status { get; set; }

        public string Title { get; set; }

        public AlarmTypeResponse Type { get; set; }

        public string UserName { get; set; }
    }
}
