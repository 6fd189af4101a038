/*
 * Holds one string per remote service as plain settable properties with no defaults, checks or
 * logic. Every value is null until configuration fills it, and a missing entry only shows up when
 * a caller uses it. Nothing here reads, validates or combines these values.
 */
namespace Alteza.Mobile.Model.Configuration
{
    /// <summary>
    /// Base URL of each server the app calls.
    /// </summary>
    public class Services
    {
        public string Alarm { get; set; }
        public string Alerts { get; set; }
        public string Alteza { get; set; }
        public string App { get; set; }
        public string Bitacora { get; set; }
        public string Command { get; set; }
        public string Counter { get; set; }
        public string CountryManager { get; set; }
        public string CurrentLocation { get; set; }
        public string Faqs { get; set; }
        public string Feedback { get; set; }
        public string FuelManagement { get; set; }
        /// <summary>
        /// The several Google entries are independent settings, and none falls back to another when
        /// it is empty.
        /// </summary>
        public string GoogleCurrentLocation { get; set; }
        public string GoogleDirections { get; set; }
        public string GooglePlaces { get; set; }
        public string GooglePlacesAlteza { get; set; }
        public string GooglePlacesSearch { get; set; }
        public string GooglePlacesV2 { get; set; }
        public string GoogleSnapToRoad { get; set; }
        public string Invoice { get; set; }
        public string KeyCloak { get; set; }
        public string Location { get; set; }
        public string Notification { get; set; }
        public string PlaceToPay { get; set; }
        public string PlaceToPayFaqs { get; set; }
        public string PlaceToPayHistory { get; set; }
        public string Route { get; set; }
        public string SafetyRoute { get; set; }
        public string SafetyRouteStorage { get; set; }
        /// <summary>
        /// Set and read like every other entry, with no special handling here.
        /// </summary>
        public string SafetyRouteStorageKey { get; set; }
        public string Security { get; set; }
        public string TrafficControl { get; set; }
        public string UiContainer { get; set; }
        public string User { get; set; }
        public string UserMonolith { get; set; }
    }
}
