/*
 * Gives the plain data shape for a safe trip in the first service format. Origin, arrival and
 * driver are flattened into scalar fields and the status is typed as SafetyRouteState.
 * SafetyRouteContactDto is shared with the second format's contact list.
 */
using System.Collections.Generic;
using Alteza.Mobile.Model.Enumerations;

namespace Alteza.Mobile.Model.Dto
{
    /// <summary>
    /// A safe trip as the first version of the safe-trip service sends and returns it.
    /// </summary>
    public class SafetyRouteDto
    {
        public int Id { get; set; }
        public string PhysicalId { get; set; }
        public bool IsDriver { get; set; }
        public string OriginAddress { get; set; }
        public double OriginLatitude { get; set; }
        public double OriginLongitude { get; set; }
        public string ArrivalAddress { get; set; }
        public double ArrivalLatitude { get; set; }
        public double ArrivalLongitude { get; set; }
        public string SafetyWord { get; set; }
        public int ExpectedTime { get; set; }
        public double ExpectedDistance { get; set; }
        public int DriverId { get; set; }
        public string DriverName { get; set; }
        public string DriverTelephone { get; set; }
        public string DriverIdentification { get; set; }
        /// <summary>
        /// Null unless set, since no empty list is created by default.
        /// </summary>
        public List<SafetyRouteContactDto> EmergencyContacts { get; set; }
        /// <summary>
        /// A typed enum here, whereas SafeModeDto carries the same state as its name in a string.
        /// </summary>
        public SafetyRouteState Status { get; set; }
    }

    /// <summary>
    /// An emergency contact of a safe trip.
    /// </summary>
    public class SafetyRouteContactDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Telephone { get; set; }
    }
}
