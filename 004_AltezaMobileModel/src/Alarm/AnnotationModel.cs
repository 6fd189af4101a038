/*
 * Records one comment made on an alarm, with its author, date, status and service code.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Alteza.Mobile.Model.Enumerations;

namespace Alteza.Mobile.Model.Alarm
{
    public class AnnotationModel
    {
        /// <summary>
        /// These attributes take effect only when a DataAnnotations validator runs over the object;
        /// assigning a property checks nothing. AlarmId is capped at 36 characters.
        /// </summary>
        [Required]
        [StringLength(36)]
        public string AlarmId { get; set; }
        [Required]
        public string Comment { get; set; }
        public string CorrelationId { get; set; }
        [Required]
        public DateTime Date { get; set; }
        public string ServiceCode { get; set; }
        public AlarmStatus Status { get; set; }
        [Required]
        public string UserName { get; set; }
    }
}
