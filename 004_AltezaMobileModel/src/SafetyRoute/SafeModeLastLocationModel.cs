/*
 * Carries one location report of a running safe trip, as plain settable properties with no logic
 * of their own.
 */
using System;

namespace Alteza.Mobile.Model.SafetyRoute
{
    /// <summary>
    /// Last location reported during a safe trip, with the distance and minutes left to arrive.
    /// </summary>
    public class SafeModeLastLocationModel
    {
        public string Address { get; set; }
        public string AddressTown { get; set; }
        public double ArrivalDistance { get; set; }
        public int ArrivalTime { get; set; }
        public double DetourDistance { get; set; }
        /// <summary>
        /// Detour figures sit beside the arrival ones, as a distance and a whole-number time.
        /// </summary>
        public int DetourTime { get; set; }
        public string EventType { get; set; }
        public string GenerationDate { get; set; }
        /// <summary>
        /// The generation time as a DateTime, beside GenerationDate, which holds it only as text.
        /// </summary>
        public DateTime GenerationDateGMT { get; set; }
        public int Ignition { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public int Speed { get; set; }
        public string State { get; set; }
        public string VehicleState { get; set; }
    }
}
