using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Providers.Phone;
using Alteza.Mobile.Cross.Services.Notification;
using Alteza.Mobile.Model.Notification;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Alteza.Mobile.Cross.ViewModels
{
    /// <summary>
    /// Shows the user's push notification settings and saves each one to the server as soon as its
    /// enabled flag is toggled.
    /// </summary>
    public class NotificationSettingViewModel : ViewModelBase
    {
        #region Private
        private bool isLoading = false;
        private ObservableCollection<NotificationSettingModel> notificationSetting;
        private bool showTextConfig;

        private readonly INotificationSettingService notificationSettingService;
        private readonly IPhoneExtendService phoneExtendService;
        #endregion

        #region Properties
        public bool IsLoading { get { return isLoading; } set { SetPropertyValue(ref isLoading, value); } }
        public ObservableCollection<NotificationSettingModel> NotificationSetting
        {
            get { return notificationSetting; }
            set { SetPropertyValue(ref notificationSetting, value); }
        }
        public ICommand SaveSettingsCommand { get; set; }
        public bool ShowTextConfig { get { return showTextConfig; } set { SetPropertyValue(ref showTextConfig, value); } }
        public ICommand GoToSettingsCommand => new Command.RelayCommandAsync(GoToSettings);
        #endregion

        #region Constructor
        public NotificationSettingViewModel(INotificationSettingService notificationSettingService,
                                            IPhoneExtendService phoneExtendService) : base()
        {
            // Starts true so the page reads as loading until LoadNotificationConfigurations
            // reaches its finally block.
            IsLoading = true;
            this.notificationSettingService = notificationSettingService;
            this.phoneExtendService = phoneExtendService;
        }
        #endregion

        #region functions
        public async override Task Initialize(object navigationData)
        {
            // Nothing is loaded when the page is opened without navigation data, so IsLoading then
            // stays true.
            if (navigationData != null)
            {
                ShowTextConfig = !User.IsLatam;
                await LoadNotificationConfigurations();
            }
        }

        public async Task LoadNotificationConfigurations()
        {
            try
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    await ShowProgressDialog();

                    NotificationSetting = await notificationSettingService.GetNotificationType(User);

                    // Handlers are attached only after the list is filled from the server, so
                    // filling it never triggers a save. With an empty list nothing is hooked up.
                    if (NotificationSetting.Any())
                    {
                        AddEventPropertyChanged();
                        return;
                    }
                }
                else
                    ToastService.ShortAlert(TranslateService.Get("strOffline"));
                // Reached offline and when the list is empty; either way the finally block still
                // hides the dialog and clears IsLoading.
                return;
            }

            catch (Exception ex)
            {
                SendException(ex, ExceptionCode.ERROR_NOTIFICATION_SETTINGS);
                return;
            }
            finally
            {
                HideProgressDialog();
                IsLoading = false;
            }
        }

        private void AddEventPropertyChanged()
        {
            foreach (var item in NotificationSetting)
            {
                // Each load replaces NotificationSetting with a new collection, so handlers are
                // attached only to the current items.
                item.PropertyChanged += Item_PropertyChanged;
            }
        }

        private async Task GoToSettings()
        {
            try
            {
                AnalyticsSendEvent(Trace.ButtonTapEvent, nameof(GoToSettings));
                await ShowProgressDialog();
                if (NetworkService.IsNetworkAvailable)
                {
                    phoneExtendService.GoToSettings();
                    return;
                }
                ToastService.ShortAlert(TranslateService.Get("strOffline"));
                return;
            }
            catch (Exception ex)
            {
                SendException(ex);
                return;
            }
            finally
            {
                HideProgressDialog();
            }
        }

        /// <summary>
        /// This is async void because it is an event handler. SaveSettings catches its own
        /// exceptions, so none escape from here.
        /// </summary>
        private async void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // This must match the model's property name exactly, or toggles will not be saved.
            if (e.PropertyName == "IsEnabledPushNotification")
            {
                if (sender is NotificationSettingModel notificationSetting)
                {
                    await SaveSettings(notificationSetting);
                }
            }
        }

        private async Task SaveSettings(NotificationSettingModel notificationSetting)
        {
            try
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    AnalyticsSendEvent(Trace.ButtonTapEvent, nameof(SaveSettings));
                    await ShowProgressDialog();
                    // Saves only the item that changed, not the whole list.
                    await notificationSettingService.SaveConfiguration(User, notificationSetting);
                    return;
                }
                ToastService.ShortAlert(TranslateService.Get("strOffline"));
                return;
            }
            catch (Exception ex)
            {
                SendException(ex);
                return;
            }
            finally
            {
                HideProgressDialog();
            }
        }

        #endregion
    }
}
