/*
 * Alarm states as byte values numbered by position, from Attend (0) through OnService (7).
 * Attended is an alias of Attend, so it equals 0, the default.
 */
namespace Alteza.Mobile.Model.Enumerations
{
    public enum AlarmStatus : byte
    {
        /// <summary>
        /// Alarm was attended
        /// </summary>
        Attend,

        /// <summary>
        /// comment state
        /// </summary>
        Comment,

        /// <summary>
        /// alarm is pending
        /// </summary>
        Reserve,

        New,
        InProgress,
        Identified,
        Closed,
        OnService,
        Attended = Attend
    }

}
