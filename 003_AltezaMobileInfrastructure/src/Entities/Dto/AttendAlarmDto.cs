namespace Alteza.Mobile.Infrastructure.Entities.Dto
{
    /// <summary>
    /// Identifies the alarm to attend, together with a correlation id.
    /// </summary>
    public class AttendAlarmDto
    {
        /// <summary>
        /// Alarm Id
        /// </summary>
        public string AlarmId { get; set; }

        /// <summary>
        /// Correlation Id
        /// </summary>
        public string CorrelationId { get; set; }
    }
}
