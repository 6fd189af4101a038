/*
 * Holds a vehicle's latest event for data binding. Address, position, readings, state and the
 * attached safe-trip and traffic routes all store through SetPropertyValue, so live updates reach
 * bound views. ServiceCode, Alias and DeviceType are plain properties. ReportStatus is the only
 * setter that does extra work: it also announces the two flags derived from it. DisplayName
 * returns Alias, or ServiceCode when Alias is null or empty, and it raises no notification of its
 * own.
 */
using System;
using Alteza.Mobile.Model.Base;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.SafetyRoute;
using Alteza.Mobile.Model.Traffic;

namespace Alteza.Mobile.Model.Vehicle
{
    /// <summary>
    /// Last reported event of a vehicle. The fields that live updates copy in notify the views.
    /// </summary>
    public class EventModel : NotifyPropertyChange
    {
        string address;
        string addressTown;
        string fullAddress;
        DateTime date;
        double latitude;
        double longitude;
        int batteryLevel;
        int ignition;
        int speed;
        double minStopped;
        string temperature;
        string wayDirection;
        string reportStatus;
        VehicleState state;
        bool inProcess;
        SafetyRouteModel safetyRoute;
        TrafficRouteModel trafficRoute;

        /// <summary>
        /// These three raise no change notification, so editing Alias or ServiceCode after binding
        /// leaves a bound DisplayName showing the old text.
        /// </summary>
        public string ServiceCode { get; set; }
        public string Alias { get; set; }
        public string DeviceType { get; set; }

        public string Address { get => address; set => SetPropertyValue(ref address, value); }
        public string AddressTown { get => addressTown; set => SetPropertyValue(ref addressTown, value); }
        public string FullAddress { get => fullAddress; set => SetPropertyValue(ref fullAddress, value); }
        public DateTime Date { get => date; set => SetPropertyValue(ref date, value); }
        public double Latitude { get => latitude; set => SetPropertyValue(ref latitude, value); }
        public double Longitude { get => longitude; set => SetPropertyValue(ref longitude, value); }
        public int BatteryLevel { get => batteryLevel; set => SetPropertyValue(ref batteryLevel, value); }
        public int Ignition { get => ignition; set => SetPropertyValue(ref ignition, value); }
        public int Speed { get => speed; set => SetPropertyValue(ref speed, value); }
        public double MinStopped { get => minStopped; set => SetPropertyValue(ref minStopped, value); }
        public string Temperature { get => temperature; set => SetPropertyValue(ref temperature, value); }
        public string WayDirection { get => wayDirection; set => SetPropertyValue(ref wayDirection, value); }
        public VehicleState State { get => state; set => SetPropertyValue(ref state, value); }
        public bool InProcess { get => inProcess; set => SetPropertyValue(ref inProcess, value); }
        public SafetyRouteModel SafetyRoute { get => safetyRoute; set => SetPropertyValue(ref safetyRoute, value); }
        public TrafficRouteModel TrafficRoute { get => trafficRoute; set => SetPropertyValue(ref trafficRoute, value); }

        /// <summary>
        /// "NoReport" when the vehicle has never reported a location, "Report" or the service's
        /// location status otherwise. Setting it also refreshes WithReport and WithoutReport.
        /// </summary>
        public string ReportStatus
        {
            get => reportStatus;
            set
            {
                SetPropertyValue(ref reportStatus, value);
                // WithReport and WithoutReport have no backing field. Without these two calls,
                // views bound to them would keep stale values. They fire on every set.
                OnPropertyChanged(nameof(WithReport));
                OnPropertyChanged(nameof(WithoutReport));
            }
        }

        /// <summary>
        /// Uses an exact, case-sensitive comparison, so null, "Report" or any other status counts
        /// as having reported.
        /// </summary>
        public bool WithoutReport => ReportStatus == "NoReport";

        /// <summary>
        /// Always the opposite of WithoutReport, so the two flags can never both be true.
        /// </summary>
        public bool WithReport => !WithoutReport;

        /// <summary>
        /// The vehicle's name when it has one, else its service code.
        /// </summary>
        public string DisplayName => string.IsNullOrEmpty(Alias) ? ServiceCode : Alias;
    }
}
