/*
 * AlarmFirst and AlarmLast are snapshots of an alarm's first and last occurrence. Each is made
 * from an AlarmMap by an explicit cast that copies AlarmId, Address, EventDate and Coordinates and
 * leaves CorrelationId behind. Their auto-properties never call SetPropertyValue.
 */
using System;
using Alteza.Mobile.Model.Base;
using Alteza.Mobile.Model.Map;

namespace Alteza.Mobile.Model.Alarm
{
    public class AlarmFirst : NotifyPropertyChange
    {
        public string AlarmId { get; set; }
        public DateTime EventDate { get; set; }
        public string Address { get; set; }
        public Map.Coordinate Coordinates { get; set; }

        /// <summary>
        /// Must be written as a cast, e.g. (AlarmFirst)map. A null map throws
        /// NullReferenceException, because its members are read without a check.
        /// </summary>
        public static explicit operator AlarmFirst(AlarmMap v)
        {
            return new AlarmFirst
            {
                AlarmId = v.AlarmId,
                Address = v.Address,
                EventDate = v.EventDate,
                Coordinates = v.Coordinates
            };
        }
    }

    public class AlarmLast : NotifyPropertyChange
    {
        public string AlarmId { get; set; }
        public DateTime EventDate { get; set; }
        public string Address { get; set; }
        public Map.Coordinate Coordinates { get; set; }

        /// <summary>
        /// Copies the same four fields as AlarmFirst's operator, so the two results differ only in
        /// type.
        /// </summary>
        public static explicit operator AlarmLast(AlarmMap v)
        {
            return new AlarmLast
            {
                AlarmId = v.AlarmId,
                Address = v.Address,
                EventDate = v.EventDate,
                Coordinates = v.Coordinates
            };
        }
    }

    /// <summary>
    /// One occurrence of an alarm. CorrelationId exists only here and is lost when the occurrence
    /// is cast to AlarmFirst or AlarmLast.
    /// </summary>
    public class AlarmMap
    {
        public string AlarmId { get; set; }
        public string CorrelationId { get; set; }
        public DateTime EventDate { get; set; }
        public string Address { get; set; }
        public Map.Coordinate Coordinates { get; set; }
    }
}
