namespace Alteza.Mobile.Cross.ViewModels.Base
{
    using Cross.Extensions;
    using Model.Contact;
    using Model.Login;
    using Model.Menu;
    using Model.SafetyRoute;
    using Model.Vehicle;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// Shared session data for the whole app; user, menu and access details fall back to stored app
    /// properties the first time they are read.
    /// </summary>
    public static class SharedData
    {
        private static ObservableCollection<MenuCountryModel> menuItems;
        private static UserModel user;
        private static SafetyRouteAccessModel safetyRouteAccess;

        public const string KEY_USER = "User";
        public const string MENU_ITEMS = "MenuItems";
        public const string SR_ACCESS = "SafetyRouteAccess";

        static SharedData()
        {
            Vehicles = new ObservableCollection<EventModel>();
        }

        /// <summary>
        /// Signed in only when a user exists with security data and at least one role.
        /// </summary>
        public static bool IsAuthenticate => User != null && User.Security != null && User.Security.Roles.Any();

        public static ObservableCollection<MenuCountryModel> MenuItems
        {
            get
            {
                if (menuItems == null)
                {
                    // Still null if nothing was stored under this key, so the store is read again
                    // on the next get.
                    menuItems = AppProperties.Get<ObservableCollection<MenuCountryModel>>(MENU_ITEMS);
                }

                return menuItems;
            }

            set
            {
                menuItems = value;
            }
        }

        public static SafetyRouteAccessModel SafetyRouteAccess
        {
            get
            {
                if (safetyRouteAccess == null)
                {
                    safetyRouteAccess = AppProperties.Get<SafetyRouteAccessModel>(SR_ACCESS);
                }

                return safetyRouteAccess;
            }

            set
            {
                safetyRouteAccess = value;
            }
        }


        public static PreferencesModel Preferences
        {
            get
            {
                if (user != null)
                {
                    return user.Preferences;
                }

                return null;
            }
        }

        public static PreferencesModel PreferencesModel => user?.Preferences;

        public static UserModel User
        {
            get
            {
                if (user == null)
                {
                    user = AppProperties.Get<UserModel>(KEY_USER);
                }

                return user;
            }

            set
            {
                user = value;
            }
        }

        public static ObservableCollection<EventModel> Vehicles { get; set; }

        /// <summary>
        /// Filled once by the trip setup screen and shared as the same collection instance.
        /// </summary>
        public static ObservableCollection<SafeyRouteNotificationsModel> SafetyNotificationsSettings { get; set; }

        public static List<UserContactModel> EmergencyContacts { get; set; }

        /// <summary>
        /// Resets memory state before clearing stored properties; user and menu are set to null so
        /// their next read goes back to the store.
        /// </summary>
        public async static Task ClearAllProperties()
        {
            user = null;
            menuItems = null;
            Vehicles = new ObservableCollection<EventModel>();
            SafetyRouteAccess = new SafetyRouteAccessModel();
            EmergencyContacts = new List<UserContactModel>();
            SafetyNotificationsSettings = new ObservableCollection<SafeyRouteNotificationsModel>();
            await AppProperties.ClearAll();
        }

        public async static Task SaveProperties()
        {
            // Only user, menu and access details are stored; vehicles, contacts and alert rules
            // live only in memory.
            await AppProperties.Replace(KEY_USER, User);

            await AppProperties.Replace(MENU_ITEMS, MenuItems);

            await AppProperties.Replace(SR_ACCESS, SafetyRouteAccess);
        }
    }
}
