namespace Alteza.Mobile.Cross.ViewModels.SafetyRoute
{
    using Command;
    using Controls.ViewModels;
    using Core.ViewModels.Base;
    using Core.ViewModels.Base.Interfaces;
    using Enum;
    using Model.Base;
    using Model.Contact;
    using Model.Enumerations;
    using Model.Notification;
    using Model.SafetyRoute;
    using Model.Vehicle;
    using Plugin.DeviceInfo;
    using Providers.Snack;
    using Rg.Plugins.Popup.Animations;
    using Rg.Plugins.Popup.Enums;
    using Services.SafetyRoute;
    using Services.Vehicle;
    using Alteza.Mobile.Cross.ViewModels.Base;
    using Alteza.Mobile.Cross.Views;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Xamarin.Forms;

    /// <summary>
    /// View model for the short trip setup screen: a trip can be switched on only when a vehicle,
    /// origin, destination, at least one contact and a valid set of alert rules are all present.
    /// </summary>
    public class SafetyRouteShortConfigurationViewModel : ViewModelBase
    {
        private readonly ISnackBarService snackBarService;
        private readonly ISynchronizedService synchronizedService;
        private readonly ISafetyRouteService safetyRouteService;
        private string notificationErrorMsg;
        private bool validNotifications;
        private string safetyRouteVersion;
        private SafetyRouteModel configuration;
        private bool hasVehicle;
        private bool isValid;
        private bool isVisibleNotifications;
        private ObservableCollection<SafeyRouteNotificationsModel> safetyNotificationsSettings;
        private ObservableCollection<SafeyRouteNotificationsModel> tmpSafetyNotificationsSettings;
        private bool isVisibleNotificationSettings;
        private bool enableConfigNotifications;

        public SafetyRouteShortConfigurationViewModel(ISynchronizedService synchronizedService, ISafetyRouteService safetyRouteService)
        {
            this.synchronizedService = synchronizedService;
            this.safetyRouteService = safetyRouteService;
            this.snackBarService = Startup.Resolve<ISnackBarService>();
            this.UserContactListContext = Startup.Resolve<UserContactListViewModel>();
            // Whenever a contact is chosen in the shared contact list, the trip's contact list is
            // rebuilt and the configuration is checked again.
            MessagingCenter.Subscribe<UserContactListViewModel, UserContactModel>(this, "ContactSelected", (sender, arg) => { this.SelectContact(); });
        }

        public SearchBarViewModel SearchBarContext { get; set; }

        public string SafetyRouteVersion
        {
            get
            {
                return this.safetyRouteVersion;
            }

            set
            {
                this.SetPropertyValue(ref this.safetyRouteVersion, value);
            }
        }

        public SafetyRouteModel Configuration
        {
            get
            {
                return this.configuration;
            }

            set
            {
                this.SetPropertyValue(ref this.configuration, value);
            }
        }

        public bool HasVehicle
        {
            get
            {
                return this.hasVehicle;
            }

            set
            {
                this.SetPropertyValue(ref this.hasVehicle, value);
                // Having a vehicle feeds into whether the trip can be switched on, so validity is
                // recomputed on every change.
                this.CheckValidConfiguration();
            }
        }

        public bool IsValid
        {
            get
            {
                return this.isValid;
            }

            set
            {
                this.SetPropertyValue(ref this.isValid, value);
            }
        }

        public bool IsVisibleNotifications
        {
            get
            {
                return this.isVisibleNotifications;
            }

            set
            {
                this.SetPropertyValue(ref this.isVisibleNotifications, value);
            }
        }

        public string NotificationErrorMsg
        {
            get
            {
                return this.notificationErrorMsg;
            }

            set { this.SetPropertyValue(ref this.notificationErrorMsg, value); }
        }

        public bool ValidNotifications
        {
            get
            {
                return this.validNotifications;
            }

            set { this.SetPropertyValue(ref this.validNotifications, value); }
        }

        public UserContactListViewModel UserContactListContext { get; set; }

        public ObservableCollection<SafeyRouteNotificationsModel> SafetyNotificationsSettings
        {
            get
            {
                return this.safetyNotificationsSettings;
            }

            set { this.SetPropertyValue(ref this.safetyNotificationsSettings, value); }
        }

        public bool IsVisibleNotificationSettings
        {
            get
            {
                return this.isVisibleNotificationSettings;
            }

            set
            {
                this.SetPropertyValue(ref this.isVisibleNotificationSettings, value);
            }
        }

        public bool EnableConfigNotifications
        {
            get
            {
                return this.enableConfigNotifications;
            }

            set
            {
                this.SetPropertyValue(ref this.enableConfigNotifications, value);
            }
        }

        // Commands
        public ICommand GoToBackSafetyRouteCommand => new RelayCommandAsync(this.GoToBackSafetyRouteCmd);

        public ICommand ActivateCommand => new RelayCommandAsync(this.ActivateCmd);

        public ICommand SearchCommand => new RelayCommandAsync(this.SearchCmd);

        public ICommand NavigateToContactInfoCommand => new RelayCommandAsync(this.NvgtToContactInfoCmd);

        public ICommand NotificationChangedCommand => new Command<SafeyRouteNotificationsModel>(this.NotificationChangedCmd);

        public ICommand ViewNotificationSettingsCommand => new RelayCommand(this.ViewNotificationSettingsCmd);

        public ICommand CloseNotificationSettingsCommand => new RelayCommand(this.CloseNotificationSettingsCmd);

        public ICommand DisableNotificationCommand => new RelayCommand(this.DisableNotificationCmd);

        private void NotificationChangedCmd(SafeyRouteNotificationsModel notification)
        {
            // Allowed range is 5 to 2880 inclusive; a value of 4 picks the minimum message, and
            // 2881 picks the maximum message.
            if (notification.NotifyConfiguration.ParamenterValue < 5 || notification.NotifyConfiguration.ParamenterValue > 2880)
            {
                string key = notification.NotifyConfiguration.ParamenterValue < 5 ? "strMinTimeToStopNotification" : notification.NotifyConfiguration.ParamenterValue > 2880 ? "strMaxTimeToStopNotification" : string.Empty;
                notification.NotifyConfiguration.ValidationMsg = TranslateService.Get(key);
            }

            // Validity is recomputed even when the value is in range, so fixing a bad value clears
            // the block on the whole set.
            this.CheckValidNotificacion();
        }

        private async Task ActivateCmd()
        {
            // The command does nothing until every part of the configuration has passed the
            // checks.
            if (!this.IsValid)
            {
                return;
            }

            try
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    await this.ShowProgressDialog();

                    this.AnalyticsSendEvent(Trace.Action, "CreateRoute");
                    // Only the rules the user switched on are sent when the trip is created.
                    this.Configuration.Notifications = this.SafetyNotificationsSettings.ToList().FindAll(notification => notification.Value);

                    var serviceResult = await this.safetyRouteService.CreateSafetyRoute(this.Configuration, User);
                    // The event keeps a reference to the same configuration object, which now
                    // carries the service id and is flagged active.
                    this.Configuration.Event.SafetyRoute = this.Configuration;
                    this.Configuration.Event.SafetyRoute.ServiceId = serviceResult.Id;
                    this.Configuration.Event.SafetyRoute.ActiveService = true;
                    // Other screens listen for this message to learn that the trip is now active.
                    MessagingCenter.Send<SafetyRouteShortConfigurationViewModel, SafetyRouteModel>(this, "SafetyRouteActivated", this.Configuration);

                    this.snackBarService.ShowAction((TranslateService.Get("strSafeModeActivated") ?? string.Empty), string.Empty, TranslateService.Get("strOK"), (actionText) => {}, 6000d);
                    await this.GoBackToVehicleDetail(typeof(HomeView));
                }
                else
                {
                    ToastService.LongAlert(TranslateService.Get("strOffline"));
                }
            }
            catch (Exception ex)
            {
                this.SendException(ex, ExceptionCode.DEFAULT);
            }
            finally
            {
                // Runs on every path, including the offline branch, so the progress dialog is
                // always closed.
                this.HideProgressDialog();
            }
        }

        private async Task GoToBackSafetyRouteCmd()
        {
            await this.GoBackToVehicleDetail(typeof(VehicleDetailView));
        }

        private void CheckValidNotificacion()
        {
            // True only when at least one rule is switched on and no rule, whether on or off,
            // fails its own check.
            this.ValidNotifications = this.SafetyNotificationsSettings.Count(notification => notification.Value) > 0 && this.SafetyNotificationsSettings.Count(notification => !notification.NotifyConfiguration.IsValid) <= 0;
            // The rules are part of the whole configuration's validity.
            this.CheckValidConfiguration();
        }

        public void CloseNotificationSettingsCmd()
        {
            if (this.EnableConfigNotifications)
            {
                // Closing while rules are editable puts back the copy taken on open, so edits made
                // in the panel are dropped.
                this.SafetyNotificationsSettings = this.tmpSafetyNotificationsSettings;
            }
            
            this.ToggleNotificationPanel();
        }

        private async Task SearchCmd()
        {
            // Searching for a destination is ignored while the rules panel is open.
            if (!this.IsVisibleNotificationSettings)
            {
                // All rules, including those switched off, go along so the list can be restored
                // when this screen is shown again.
                this.Configuration.Notifications = this.SafetyNotificationsSettings.ToList();
                this.AnalyticsSendEvent(Trace.Request, "SafetyRouteSearchDestination");
                await this.NavigationService.NavigateTo<SafetyRouteSearchPlaceViewModel>(this.Configuration);
            }
        }

        private async Task NvgtToContactInfoCmd()
        {
            await this.NavigationService.NavigateModalPage<SafetyRouteContactInfoViewModel>();
        }

        private void ViewNotificationSettingsCmd()
        {
            if (this.EnableConfigNotifications)
            {
                // Taken only on open; when the panel is already open this stores an empty
                // collection instead.
                this.tmpSafetyNotificationsSettings = !this.IsVisibleNotificationSettings ? this.CloneNotifications() : new ObservableCollection<SafeyRouteNotificationsModel>();
            }

            this.ToggleNotificationPanel();
        }

        public void DisableNotificationCmd()
        {
            // Only reacts while the rules panel is shown.
            if (!this.IsVisibleNotificationSettings)
            {
                return;
            }

            if (!this.EnableConfigNotifications)
            {
                this.snackBarService.Show(" " + TranslateService.Get("strCantConfigureNotifications"));
            }
            else
            {
                this.CheckValidNotificacion();
                if (!this.ValidNotifications)
                {
                    this.snackBarService.Show(" " + TranslateService.Get("strNotifyActivationValidation"));
                }
            }
        }

        private void ShowSnackBar()
        {
            // Only the beta message is shown, and only when a product version is set.
            if (this.SafetyRouteVersion != string.Empty)
            {
                this.snackBarService.Show(" " + TranslateService.Get("strSafetyRouteBetaVersion"));
            }
        }

        /// <summary>
        /// Copies origin and vehicle code from a vehicle event into the configuration, creating it
        /// first if none exists.
        /// </summary>
        private void LoadConfigFromEvent(EventModel e)
        {
            if (this.Configuration == null)
            {
                this.Configuration = new SafetyRouteModel();
            }

            this.Configuration.PhysicalId = e.ServiceCode;
            this.Configuration.OriginAddress = e.FullAddress;
            this.Configuration.OriginLatitud = e.Latitude;
            this.Configuration.OriginLongitud = e.Longitude;
            this.Configuration.Event = e;
        }

        private async Task UnAvailableActivation(string serviceCode)
        {
            try
            {
                this.AnalyticsSendEvent(Trace.Action, "TryActivationWithNoSignal");
                var popupMessageContext = new MessageModel() {
                    MessageTitle = TranslateService.Get("strSafetyRouteUnavailableTitle"),
                    MessageDescr = TranslateService.Get("strSafetyRouteUnavailableMsg").Replace("%servicecode%", serviceCode),
                    ConfirmButtonText = TranslateService.Get("strDialogRolesConfirm")
                };

                var popupMessageView = new PopupMessageView() { Animation = new ScaleAnimation { PositionIn = MoveAnimationOptions.Right, PositionOut = MoveAnimationOptions.Left } };
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(popupMessageView);
                // The popup is pushed before going back home; its content is set afterwards
                // through its binding context.
                await this.NavigationService.GoToBackHome(Alteza.Mobile.Cross.Enum.LoadPage.OnAppering, typeof(VehicleViewModel));
                var bcontext = (popupMessageView).BindingContext as IViewModelBase;
                if (bcontext != null)
                {
                    await bcontext.Initialize(popupMessageContext);
                }
            }
            catch (Exception ex)
            {
                this.SendException(ex, ExceptionCode.ERROR_SAFETYROUTE_NAVIGATION);
            }
        }

        private void CheckValidConfiguration()
        {
            // All conditions are required; an empty contact list or an invalid rule set keeps the
            // trip from being switched on.
            this.IsValid = this.Configuration != null
                && !string.IsNullOrEmpty(this.Configuration.PhysicalId)
                && !string.IsNullOrEmpty(this.Configuration.OriginAddress)
                && !string.IsNullOrEmpty(this.Configuration.ArrivalAddress)
                && this.Configuration.Contacts.Count > 0
                && this.ValidNotifications;
        }

        private async Task LoadNotificationConfigurations()
        {
            try
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    // Rules already carried in the configuration win over those loaded from the
                    // shared or remote copy.
                    if (this.Configuration.Notifications == null || this.Configuration.Notifications != null && this.Configuration.Notifications.Count <= 0)
                    {
                        // The remote list is fetched only once and then shared, so later screens
                        // reuse the same collection instance.
                        if (SharedData.SafetyNotificationsSettings == null || SharedData.SafetyNotificationsSettings.Count <= 0)
                        {
                            this.SafetyNotificationsSettings = await this.safetyRouteService.GetNotificationSettings(User);
                            SharedData.SafetyNotificationsSettings = this.SafetyNotificationsSettings;
                        }
                        else
                        {
                            this.SafetyNotificationsSettings = SharedData.SafetyNotificationsSettings;
                        }
                    }
                    else
                    {
                        this.SafetyNotificationsSettings = new ObservableCollection<SafeyRouteNotificationsModel>(this.Configuration.Notifications);
                    }

                    // Rules can be edited only when at least one of them allows configuration.
                    this.EnableConfigNotifications = this.SafetyNotificationsSettings.Count(notification => notification.NotifyConfiguration.Enabled) > 0;
                }
                else
                {
                    ToastService.ShortAlert(TranslateService.Get("strOffline"));
                }

                // Runs even when offline, so validity reflects whatever rules are loaded at that
                // point.
                this.CheckValidNotificacion();
                this.CheckValidConfiguration();
            }
            catch (Exception ex)
            {
                this.SendException(ex, ExceptionCode.ERROR_SAFETYROUTE_NOTIFICATION_SETTINGS);
            }
            finally
            {
                this.HideProgressDialog();
            }
        }

        private void SelectContact()
        {
            try
            {
                // Whole contact list is replaced with the current filtered selection from the
                // shared contact list.
                this.Configuration.Contacts = this.UserContactListContext.FilterContacts();
                this.CheckValidConfiguration();
            }
            catch (Exception ex)
            {
                this.SendException(ex, ExceptionCode.ERROR_GET_CONTACTS);
            }
            finally
            {
                this.IsBusy = false;
                this.HideProgressDialog();
            }
        }

        private async Task GoBackToVehicleDetail(Type DestinationView)
        {
            // Pops pages one at a time until the target page is on top; reaching the home page
            // instead opens vehicle detail for this event and stops.
            while(this.NavigationService.CurrentPage.CurrentPage.GetType() != DestinationView)
            {
                await this.NavigationService.CurrentPage.PopAsync(false);
                if(this.NavigationService.CurrentPage.CurrentPage.GetType() == typeof(HomeView))
                {
                    await this.NavigationService.NavigateTo<VehicleDetailViewModel>(this.Configuration.Event);
                    break;
                }
            }
        }

        private void ToggleNotificationPanel()
        {
            this.IsVisibleNotificationSettings = !this.IsVisibleNotificationSettings;
            this.CheckValidNotificacion();
        }

        private ObservableCollection<SafeyRouteNotificationsModel> CloneNotifications()
        {
            var cloneNotif = new ObservableCollection<SafeyRouteNotificationsModel>();

            foreach (var notif in this.SafetyNotificationsSettings)
            {
                // Fields are copied into new items, but the configuration object is shared between
                // the copy and the original.
                cloneNotif.Add(new SafeyRouteNotificationsModel { Description = notif.Description, Key = notif.Key, Title = notif.Title, Value = notif.Value, Configuration = notif.Configuration });
            }

            return cloneNotif;
        }

        // Init ViewModel Data
        public override async Task Initialize(object navigationData)
        {
            try
            {
                if (navigationData != null)
                {
                    this.IsVisibleNotifications = false;
                    this.IsValid = false;
                    this.SafetyNotificationsSettings = new ObservableCollection<SafeyRouteNotificationsModel>();
                    
                    if (navigationData is SafetyRouteConfigurationModel eventParameters)
                    {
                        this.SafetyRouteVersion = eventParameters.AccessModel.ProductVersion;
                        this.Configuration = eventParameters.Configuration;
                    }

                    if (navigationData is SafetyRouteModel safetyRouteParameters)
                    {
                        // Arriving with a bare trip model, the version comes from the shared
                        // access data.
                        this.SafetyRouteVersion = SharedData.SafetyRouteAccess.ProductVersion;
                        this.Configuration = safetyRouteParameters;
                    }

                    // Arriving from a notification, the vehicle is looked up by the code in the
                    // notification data and must be neither offline nor partly offline.
                    if (navigationData is NotificationModel notification)
                    {
                        this.AnalyticsSendEvent(Trace.Action, "ActivationFromNotification", new Dictionary<string, string>
                        {
                            { "SERVICECODE", notification.DataOption["id"].ToString() }
                        });
 
                        var serviceCode = notification.DataOption["id"].ToString();
                        var vehicle = this.synchronizedService.Vehicles.FirstOrDefault(p => p.ServiceCode == serviceCode && p.State != VehicleState.OfflinePartial && p.State != VehicleState.Offline);
                        if (vehicle == null)
                        {
                            // With no usable vehicle the user gets a popup and is sent home; the
                            // rest of setup is skipped.
                            await this.UnAvailableActivation(serviceCode);
                            return;
                        }

                        this.LoadConfigFromEvent(vehicle);
                        this.SafetyRouteVersion = SharedData.SafetyRouteAccess.ProductVersion;
                    }

                    // Both help screens are recorded as seen on every entry.
                    this.safetyRouteService.SaveSafetyRouteOnboarding(User, "SAFETYROUTE");
                    this.safetyRouteService.SaveSafetyRouteOnboarding(User, "SRACTIVEHELP");

                    if (this.Configuration != null && this.Configuration.PhysicalId != string.Empty)
                    {
                        this.HasVehicle = true;
                    }

                    this.SelectContact();
                    // Not awaited; rules load in the background and recompute validity when they
                    // finish.
                    this.LoadNotificationConfigurations().ConfigureAwait(false);
                }

                if (this.SafetyRouteVersion != string.Empty && string.IsNullOrEmpty(this.Configuration.ArrivalAddress))
                {
                    this.ShowSnackBar();
                }
            }
            catch (Exception ex)
            {
                this.SendException(ex, ExceptionCode.ERROR_SAFETYROUTE_NAVIGATION);
            }
            finally
            {
                this.HideProgressDialog();
            }
        }
    }
}
