using System.Collections.Generic;
using Newtonsoft.Json;
using Alteza.Mobile.Model.Base;
using Alteza.Mobile.Model.Contact;
using Alteza.Mobile.Model.Traffic;
using Alteza.Mobile.Model.Vehicle;

namespace Alteza.Mobile.Model.SafetyRoute
{
    /// <summary>
    /// A safe trip of one vehicle (PhysicalId is its service code): route, driver, contacts and
    /// alerts, and whether it is running.
    /// </summary>
    public class SafetyRouteModel : NotifyPropertyChange
    {
        string physicalId;
        bool activeService;
        bool isDriver;
        bool isEnableSafeWord;
        string safeWord;
        string originAddress;
        string arrivalAddress;

        public SafetyRouteModel()
        {
        }

        public SafetyRouteModel(string physicalId)
        {
            PhysicalId = physicalId;
        }

        public string PhysicalId { get => physicalId; set => SetPropertyValue(ref physicalId, value); }
        public bool ActiveService { get => activeService; set => SetPropertyValue(ref activeService, value); }
        public bool IsDriver { get => isDriver; set => SetPropertyValue(ref isDriver, value); }
        public bool IsEnableSafeWord { get => isEnableSafeWord; set => SetPropertyValue(ref isEnableSafeWord, value); }
        public string SafeWord { get => safeWord; set => SetPropertyValue(ref safeWord, value); }
        public string OriginAddress { get => originAddress; set => SetPropertyValue(ref originAddress, value); }
        public string ArrivalAddress { get => arrivalAddress; set => SetPropertyValue(ref arrivalAddress, value); }

        public int ServiceId { get; set; }
        public double OriginLatitud { get; set; }
        public double OriginLongitud { get; set; }
        public double ArrivalLatitude { get; set; }
        public double ArrivalLongitude { get; set; }
        public GeocodeModel ArrivalPlace { get; set; }
        public AttributeModel Duration { get; set; }
        public AttributeModel Distance { get; set; }
        public int DriverId { get; set; }
        public string DriverName { get; set; }
        public string DriverTelephone { get; set; }
        public string DriverIdentification { get; set; }
        public List<UserContactModel> Contacts { get; set; } = new List<UserContactModel>();
        public List<SafeyRouteNotificationsModel> Notifications { get; set; }
        public SafeModeLastLocationModel LastLocation { get; set; }

        /// <summary>
        /// The vehicle the trip is set up for. Left out of JSON copies, as that vehicle holds this
        /// trip in turn.
        /// </summary>
        [JsonIgnore]
        public EventModel Event { get; set; }

        /// <summary>
        /// A shallow copy, with no listeners of its own yet.
        /// </summary>
        public SafetyRouteModel Clone() => (SafetyRouteModel)CloneWithoutListeners();
    }
}
