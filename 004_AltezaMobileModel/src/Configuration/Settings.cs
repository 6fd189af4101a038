/*
 * Builds the app's endpoint configuration in two passes. The constructor first fills every
 * Services entry, the WordText paths and key, both hub addresses, the push notification data and
 * KeyWarning. It then calls GetTestSettings with the ALTEZA_ENVIRONMENT variable. GetTestSettings
 * overwrites values in place for "local", "test" or "dev" and leaves them untouched for any other
 * name, so the constructor's set is what "prod" gets. Each environment replaces only some entries,
 * which is why the full assignment must run before the call.
 */
using System;
using Alteza.Mobile.Model.Configuration;

namespace Alteza.Mobile.Model.Configuration
{
    public class Settings : ISettings
    {
        #region Constants

        /// <summary>
        /// Being const, its value is compiled into every caller, so a change reaches only rebuilt
        /// callers. It is not on ISettings, and no environment overrides it.
        /// </summary>
        public const string GOOGLE_MAPS_ANDROID_API_KEY = "<GOOGLE_MAPS_ANDROID_API_KEY>";

        #endregion

        #region Constructors

        public Settings()
        {
            // Filling every entry here ensures none stays null after an environment override,
            // since each override sets only a subset.
            this.Services = new Services
            {
                Alarm = "http://alarmsapi.vendor.example/api/",
                UserMonolith = "http://usermanagerapi.vendor.example/api/",
                CountryManager = "http://countrymanagerapi.vendor.example/api/",
                Invoice = "http://facappfacturacion.vendor.example/api/v1/",
                User = "http://usermanagerapi.vendor.example/api",
                Location = "http://locationapi.vendor.example/api/",
                Alerts = "http://w2appalarms.vendor.example/services/api/",
                App = "http://w2appapimobile.vendor.example/Api/",
                Bitacora = "http://w2appapibitacora.vendor.example/api/",
                Command = "http://w2appcommands.vendor.example/services/api/",
                Counter = "http://webcloud2.vendor.example/NwIndicadorUso/api/",
                CurrentLocation = "https://maps.googleapis.com/maps/api/geocode/json?",
                Faqs = "http://facappfacturacion.vendor.example/ui/Pdf/PREGUNTAS_FRECUENTES.pdf",
                FuelManagement = "http://fuelappapi.vendor.example/api/",
                GoogleDirections = "https://maps.googleapis.com/maps/api/directions/json?",
                GooglePlacesSearch = "https://maps.googleapis.com/maps/api/place/",
                GooglePlacesAlteza = "http://w2appgoogle.vendor.example/api/place/",
                GooglePlaces = "http://w2appgoogle.vendor.example/api/place/complete",
                GooglePlacesV2 = "http://w2appgoogle.vendor.example/api/place/search",
                KeyCloak = "http://securityprovider.vendor.example:8080/auth/realms/alteza-base/protocol/openid-connect/token",
                Notification = "http://notificationapi.vendor.example/api/",
                Route = "http://w2approutes.vendor.example/services/api/",
                Security = "http://usersecuritymanagerapi.vendor.example/api",
                TrafficControl = "http://trafficcontrolroutegateway.vendor.example/api/",
                UiContainer = "http://w2appcontainer.vendor.example/services/api/",
                PlaceToPay = "https://www.placetopay.com/web/",
                PlaceToPayFaqs = "http://facappfacturacion.vendor.example/ui/Pdf/PREGUNTAS_FRECUENTES.pdf",
                PlaceToPayHistory = "http://facappfacturacion.vendor.example/ui/app/main.html#!/history?document=",
                Alteza = "https://www.vendor.example/",
                GoogleCurrentLocation = "https://maps.googleapis.com/maps/api/geocode/json?",
                Feedback = "http://nps.vendor.example/",
                GoogleSnapToRoad = "https://roads.googleapis.com/v1/snapToRoads",
                SafetyRoute = "http://safetyrouteapi.vendor.example/api",
                SafetyRouteStorage = "https://stosafetyroute.vendor.example",
                SafetyRouteStorageKey = "<SAFETY_ROUTE_STORAGE_SAS_TOKEN>"

            };

            // Set only here. No environment touches WordText, so every environment shares these
            // paths and this key.
            this.WordText = new WordText
            {
                GetInvoice = "Invoice/GetInvoice",
                PostProcessInvoice = "Invoice/ProcessInvoice",
                ApiKeyCT = "<GOOGLE_API_KEY>"
            };

            // Local, test and dev each replace both hub addresses.
            RealTimeHub = "http://pusher.vendor.example/LocationTracking";
            RealTimeAlarmHub = "http://alarmspusher.vendor.example/AlarmsHub";

            // Test and dev replace this whole object instead of editing its fields. A reference to
            // it taken before a later GetTestSettings call therefore keeps these values. Local
            // leaves it in place.
            this.PushNotification = new PushNotification
            {
                ListenConnectionString = "Endpoint=sb://appns.vendor.example/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=<LISTEN_SHARED_ACCESS_KEY>",
                ManagementConnectionString = "Endpoint=sb://appns.vendor.example/;SharedAccessKeyName=DefaultFullSharedAccessSignature;SharedAccessKey=<FULL_SHARED_ACCESS_KEY>",
                HubName = "appaltezahub"

            };

            // No environment changes this list.
            KeyWarning = new string[] { "demousa", "ios" };
            // The variable is read once, at construction. When it is unset, "prod" is passed,
            // which matches no branch, so the values above stay.
            GetTestSettings(Environment.GetEnvironmentVariable("ALTEZA_ENVIRONMENT") ?? "prod");

        }

        /// <summary>
        /// Compares a lowercased copy of environment, so "TEST" and "Dev" also match. Environment
        /// must not be null, because ToLower is called on it directly. The three ifs test distinct
        /// names, so at most one runs. Overrides are written into the existing Services object, so
        /// a later call layers on top. For example, "local" then "dev" leaves GoogleSnapToRoad at
        /// the local path, because dev never sets it, and a later "prod" restores nothing.
        /// </summary>
        public void GetTestSettings(string environment)
        {
            // The port comes from ALTEZA_LOCAL_PORT, or 5080 when that is unset. With the default,
            // Alarm ends in ":5080/alarm/api/". CurrentLocation and GoogleCurrentLocation get the
            // same path, as do Faqs and PlaceToPayFaqs. PushNotification, WordText and KeyWarning
            // keep the constructor's values.
            if (environment.ToLower() == "local")
            {
                // Every service goes to the server stand-in (stubs/Server) on this machine, one
                // path prefix per service, each keeping the real path after the host.
                var local = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("ALTEZA_LOCAL_PORT") ?? "5080");
                this.Services.Alarm = local + "/alarm/api/";
                this.Services.UserMonolith = local + "/usermonolith/api/";
                this.Services.CountryManager = local + "/countrymanager/api/";
                this.Services.Invoice = local + "/invoice/api/v1/";
                this.Services.User = local + "/user/api";
                this.Services.Location = local + "/location/api/";
                this.Services.Alerts = local + "/alerts/services/api/";
                this.Services.App = local + "/app/Api/";
                this.Services.Bitacora = local + "/bitacora/api/";
                this.Services.Command = local + "/command/services/api/";
                this.Services.Counter = local + "/counter/NwIndicadorUso/api/";
                this.Services.CurrentLocation = local + "/google/maps/api/geocode/json?";
                this.Services.Faqs = local + "/invoice/ui/Pdf/PREGUNTAS_FRECUENTES.pdf";
                this.Services.FuelManagement = local + "/fuel/api/";
                this.Services.GoogleDirections = local + "/google/maps/api/directions/json?";
                this.Services.GooglePlacesSearch = local + "/google/maps/api/place/";
                this.Services.GooglePlacesAlteza = local + "/googleproxy/api/place/";
                this.Services.GooglePlaces = local + "/googleproxy/api/place/complete";
                this.Services.GooglePlacesV2 = local + "/googleproxy/api/place/search";
                this.Services.KeyCloak = local + "/keycloak/auth/realms/alteza-base/protocol/openid-connect/token";
                this.Services.Notification = local + "/notification/api/";
                this.Services.Route = local + "/route/services/api/";
                this.Services.Security = local + "/security/api";
                this.Services.TrafficControl = local + "/trafficcontrol/api/";
                this.Services.UiContainer = local + "/uicontainer/services/api/";
                this.Services.PlaceToPay = local + "/placetopay/web/";
                this.Services.PlaceToPayFaqs = local + "/invoice/ui/Pdf/PREGUNTAS_FRECUENTES.pdf";
                this.Services.PlaceToPayHistory = local + "/invoice/ui/app/main.html#!/history?document=";
                this.Services.Alteza = local + "/alteza/";
                this.Services.GoogleCurrentLocation = local + "/google/maps/api/geocode/json?";
                this.Services.Feedback = local + "/feedback/";
                this.Services.GoogleSnapToRoad = local + "/roads/v1/snapToRoads";
                this.Services.SafetyRoute = local + "/safetyroute/api";
                this.Services.SafetyRouteStorage = local + "/storage";
                this.Services.SafetyRouteStorageKey = "?sv=local";
                // Both hub addresses move to the same local port as the services.
                RealTimeHub = local + "/pusher/LocationTracking";
                RealTimeAlarmHub = local + "/alarmspusher/AlarmsHub";
            }
            // Sets Alarm, UserMonolith, CountryManager, Invoice, User, Location, KeyCloak,
            // Security, Feedback, GoogleSnapToRoad, the three safety-route entries, both hubs and
            // PushNotification. Every other Services entry, including Alerts, App, Command, Route,
            // Notification and the Google place entries, keeps the constructor's value.
            if (environment.ToLower() == "test")
            {

                this.Services.Alarm = "http://alarmsmanagerapi.vendor-test.example/api/";
                this.Services.UserMonolith = "http://usermanagerapi.vendor-test.example/api";
                this.Services.CountryManager = "http://countrymanagerapi01.vendor-test.example/api/";
                this.Services.Invoice = "http://testfacappfacturacion.vendor-test.example/api/v1/";
                this.Services.User = "http://usermanagerapi.vendor-test.example/api";
                this.Services.Location = "http://locationapi.vendor-test.example/api/";
                this.Services.KeyCloak = "http://203.0.113.10:8080/auth/realms/alteza-base/protocol/openid-connect/token";
                this.Services.Security = "http://usersecuritymanagerapi.vendor-test.example/api";
                // Feedback here and GoogleSnapToRoad below get the same values the constructor
                // already set, so these two lines change nothing.
                this.Services.Feedback = "http://nps.vendor.example/";
                this.Services.GoogleSnapToRoad = "https://roads.googleapis.com/v1/snapToRoads";
                this.Services.SafetyRoute = "http://safety-route-api.vendor-test.example/api";
                this.Services.SafetyRouteStorage = "https://testsafetyroutesto.vendor-test.example";
                this.Services.SafetyRouteStorageKey = "<TEST_SAFETY_ROUTE_STORAGE_SAS_TOKEN>";
                RealTimeHub = "http://pusher01.vendor-test.example/LocationTracking";
                RealTimeAlarmHub = "http://alarmpusher.vendor-test.example/AlarmsHub";

                // The test and dev branches assign identical push notification data.
                this.PushNotification = new PushNotification
                {
                    ListenConnectionString = "Endpoint=sb://apptestns.vendor-test.example/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=<TEST_LISTEN_SHARED_ACCESS_KEY>",
                    ManagementConnectionString = "Endpoint=sb://apptestns.vendor-test.example/;SharedAccessKeyName=DefaultFullSharedAccessSignature;SharedAccessKey=<TEST_FULL_SHARED_ACCESS_KEY>",
                    HubName = "appaltezatesthub"
                };

            }
            // Sets the same entries as test except GoogleSnapToRoad, which keeps whatever it held
            // before. Alarm, UserMonolith, Feedback and the storage pair get their own values; the
            // other entries reuse test's values.
            if (environment.ToLower() == "dev")
            {

                this.Services.Alarm = "http://203.0.113.11/api/";
                this.Services.UserMonolith = "http://203.0.113.12/api/";
                this.Services.CountryManager = "http://countrymanagerapi01.vendor-test.example/api/";
                this.Services.Invoice = "http://testfacappfacturacion.vendor-test.example/api/v1/";
                this.Services.User = "http://usermanagerapi.vendor-test.example/api";
                this.Services.Location = "http://locationapi.vendor-test.example/api/";
                this.Services.KeyCloak = "http://203.0.113.10:8080/auth/realms/alteza-base/protocol/openid-connect/token";
                this.Services.Security = "http://usersecuritymanagerapi.vendor-test.example/api";
                this.Services.Feedback = "http://203.0.113.13/";
                this.Services.SafetyRoute = "http://safety-route-api.vendor-test.example/api";
                RealTimeHub = "http://pusher01.vendor-test.example/LocationTracking";
                RealTimeAlarmHub = "http://alarmpusher.vendor-test.example/AlarmsHub";

                this.PushNotification = new PushNotification
                {
                    ListenConnectionString = "Endpoint=sb://apptestns.vendor-test.example/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=<TEST_LISTEN_SHARED_ACCESS_KEY>",
                    ManagementConnectionString = "Endpoint=sb://apptestns.vendor-test.example/;SharedAccessKeyName=DefaultFullSharedAccessSignature;SharedAccessKey=<TEST_FULL_SHARED_ACCESS_KEY>",
                    HubName = "appaltezatesthub"
                };
                // Each assignment writes a separate field, so setting the storage pair after the
                // push block has no order effect.
                this.Services.SafetyRouteStorage = "https://intsafetyroutesto.vendor-test.example";
                this.Services.SafetyRouteStorageKey = "<DEV_SAFETY_ROUTE_STORAGE_KEY>";
            }
        }


        #endregion

        #region Properties

        /// <summary>
        /// Plain settable properties, so any code holding Settings or ISettings can replace them
        /// after construction.
        /// </summary>
        public Services Services { get; set; }
        public WordText WordText { get; set; }
        public PushNotification PushNotification { get; set; }
        public string[] KeyWarning { get; set; }
        public string RealTimeHub { get; set; }
        public string RealTimeAlarmHub { get; set; }


        #endregion
    }
}
