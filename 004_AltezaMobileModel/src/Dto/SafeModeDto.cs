/*
 * Gives plain data shapes for a safe trip in the second service format. SafeModeDto nests the
 * route with its origin and destination points, the driver, emergency contacts, notification
 * switches and the last location event. Unlike SafetyRouteDto, the status travels as text and the
 * driver and route data sit in child objects. No member has logic or defaults, so absent parts
 * stay null and numbers stay zero.
 */
using System;
using System.Collections.Generic;
using Alteza.Mobile.Model.SafetyRoute;

namespace Alteza.Mobile.Model.Dto
{
    /// <summary>
    /// A safe trip as the second version of the safe-trip service sends and returns it. Status is
    /// the name of a SafetyRouteState.
    /// </summary>
    public class SafeModeDto
    {
        public int Id { get; set; }
        public string ServiceCode { get; set; }
        public string ClientId { get; set; }
        public string Status { get; set; }
        public SafeModeRouteDto Route { get; set; }
        public SafeModeDriver Driver { get; set; }
        /// <summary>
        /// Reuses SafetyRouteContactDto, the same contact shape the first format sends.
        /// </summary>
        public List<SafetyRouteContactDto> EmergencyContacts { get; set; }
        public List<SafeModeNotificationDto> Notifications { get; set; }
        /// <summary>
        /// Stays null until a location event is assigned, so readers must check it before use.
        /// </summary>
        public SafeModeLastLocationDto LocationEvent { get; set; }
    }

    public class SafeModeRouteDto
    {
        public SafetyRouteDirectionDto Origin { get; set; }
        public SafetyRouteDirectionDto Destination { get; set; }
        public int ExpectedTime { get; set; }
        public double ExpectedDistance { get; set; }
    }

    public class SafetyRouteDirectionDto
    {
        public string Address { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class SafeModeDriver
    {
        public int DriverId { get; set; }
        public string Name { get; set; }
        public string Telephone { get; set; }
        public string Identification { get; set; }
    }

    public class SafeModeNotificationDto
    {
        /// <summary>
        /// Each entry pairs a Key with an on-off Value and an optional Configuration object, and
        /// nothing stops the same Key from appearing twice in the list.
        /// </summary>
        public string Key { get; set; }
        public bool Value { get; set; }
        public SafetyRouteNotificationConfigurationModel Configuration { get; set; }
    }

    /// <summary>
    /// Last location reported during the trip; see SafeModeLastLocationModel.
    /// </summary>
    public class SafeModeLastLocationDto
    {
        public string Address { get; set; }
        public string AddressTown { get; set; }
        public double ArrivalDistance { get; set; }
        public int ArrivalTime { get; set; }
        public double DetourDistance { get; set; }
        public int DetourTime { get; set; }
        public string EventType { get; set; }
        /// <summary>
        /// GenerationDate is kept as raw text, while GenerationDateGMT is a separate DateTime, and
        /// nothing here keeps the two in step.
        /// </summary>
        public string GenerationDate { get; set; }
        public DateTime GenerationDateGMT { get; set; }
        public int Ignition { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public int Speed { get; set; }
        public string State { get; set; }
        public string VehicleState { get; set; }
    }
}
