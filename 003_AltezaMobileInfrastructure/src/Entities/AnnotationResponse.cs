using Alteza.Mobile.Model.Enumerations;
using System;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// One note on an alarm, recording the status it set, the user and the time.
    /// </summary>
    public class AnnotationResponse
    {
        public string AlarmId { get; set; }

        public string Comment { get; set; }

        public string ServiceCode { get; set; }

        public AlarmStatus Status { get; set; }

        public string UserName { get; set; }

        public string CorrelationId { get; set; }

        public DateTime Date { get; set; }
    }
}
