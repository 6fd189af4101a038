using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Services.Preference;
using Alteza.Mobile.Cross.Services.UnitMeasure;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Preference;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Alteza.Mobile.Cross.ViewModels
{
    /// <summary>
    /// Lets the user edit time zone, measurement unit and real-time view. Changes are saved on the
    /// server first and then in the locally stored User.
    /// </summary>
    public class PreferenceViewModel : ViewModelBase
    {
        #region private variables
        readonly IPreferenceService preferenceService;
        readonly IUnitMeasureService unitMeasureService;
        private bool isRealTime;
        private TimeZoneModel selectedTimeZone;
        private UnitMeasureModel selectedUnitMeasure;
        private ObservableCollection<TimeZoneModel> timeZones;
        private ObservableCollection<UnitMeasureModel> unitsMeasure;
        #endregion

        #region Properties
        public bool IsRealTime { get { return isRealTime; } set { SetPropertyValue(ref isRealTime, value); } }
        public Model.Login.PreferencesModel Preference { get; set; }
        public TimeZoneModel SelectedTimeZone { get { return selectedTimeZone; } set { SetPropertyValue(ref selectedTimeZone, value); } }
        public UnitMeasureModel SelectedUnitMeasure { get { return selectedUnitMeasure; } set { SetPropertyValue(ref selectedUnitMeasure, value); } }
        public ObservableCollection<TimeZoneModel> TimeZones { get { return timeZones; } set { SetPropertyValue(ref timeZones, value); } }
        public ObservableCollection<UnitMeasureModel> UnitsMeasure { get { return unitsMeasure; } set { SetPropertyValue(ref unitsMeasure, value); } }
        public ICommand SavePreferencesCommand => new Command.RelayCommandAsync(SavePreferences);
        #endregion

        #region Constructor
        public PreferenceViewModel(IPreferenceService preferenceService, IUnitMeasureService unitMeasureService)
        {
            this.preferenceService = preferenceService;
            this.unitMeasureService = unitMeasureService;
        }
        #endregion

        #region Function
        public async Task GetTimeZone()
        {
            try
            {
                TimeZones = await preferenceService.GetTimeZone(User.Security);
            }
            catch (Exception ex)
            {
                SendException(ex);
            }
        }

        public void InitializatePreferences()
        {
            try
            {
                // Selection runs only after the lists are loaded; Initialize runs GetTimeZone and
                // GetUnitsMeasure before this.
                if (TimeZones != null && TimeZones.Any())
                {
                    // A saved zone with no match in the list leaves SelectedTimeZone null.
                    if (!string.IsNullOrWhiteSpace(User.Preferences.TimeZone?.Zone))
                    {
                        SelectedTimeZone = TimeZones.Where(x => x.Zone == User.Preferences.TimeZone.Zone)?.FirstOrDefault();
                    }
                    else
                    {
                        // With no saved zone, the default is the "America/Bogota" entry, if the
                        // list has one.
                        SelectedTimeZone = TimeZones.Where(x => x.Zone == "America/Bogota")?.FirstOrDefault();
                    }
                }

                if (UnitsMeasure != null && UnitsMeasure.Any())
                    if (User.Preferences.UnitMeasure != null && !string.IsNullOrEmpty(User.Preferences.UnitMeasure.ValueText))
                        SelectedUnitMeasure = UnitsMeasure.Where(s => s.Description == User.Preferences.UnitMeasure.ValueText || s.ValueText == User.Preferences.UnitMeasure.ValueText)
                                                          .FirstOrDefault();

                    else
                        SelectedUnitMeasure = UnitsMeasure.FirstOrDefault();
            }
            catch (Exception ex)
            {
                SendException(ex);
            }
        }

        public async override Task Initialize(object navigationData)
        {
            // Loads only when navigated to with a LoadPage value; any other data leaves the page
            // unfilled.
            if (navigationData != null && navigationData is Enum.LoadPage)
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    try
                    {
                        // The real-time flag is read from the stored User rather than from the
                        // server.
                        IsRealTime = User.Preferences.IsRealTime;
                        await ShowProgressDialog();
                        await GetTimeZone();

                        GetUnitsMeasure();

                        InitializatePreferences();
                    }
                    catch (Exception ex)
                    {
                        SendException(ex);
                    }
                    finally
                    {
                        HideProgressDialog();
                    }
                    return;
                }
                ToastService.ShortAlert(TranslateService.Get("strOffline"));
            }
        }

        /// <summary>
        /// Both selections must be set before this runs, or it throws a NullReferenceException.
        /// SavePreferences catches that and reports it.
        /// </summary>
        private PreferenceUserDto CreateDto()
        {
            var dto = new PreferenceUserDto()
            {
                UserName = User.Security.UserName,
                Zone = SelectedTimeZone.Zone,
                TimeZone = SelectedTimeZone.DescriptionZone,
                Measure = SelectedUnitMeasure.Description,
                HoursDifference = SelectedTimeZone.HoursDifference
            };
            return dto;
        }

        private void GetUnitsMeasure()
        {
            try
            {
                UnitsMeasure = new ObservableCollection<UnitMeasureModel>(unitMeasureService.GetAll());
            }
            catch (Exception ex)
            {
                SendException(ex);
            }
        }

        /// <summary>
        /// Runs only after the server has accepted the preferences. It updates the cached User and
        /// asks VehicleViewModel to refresh its real-time view.
        /// </summary>
        private async void SaveChangesLocal()
        {
            if (NetworkService.IsNetworkAvailable)
            {
                try
                {
                    User.Preferences.IsRealTime = IsRealTime;
                    User.Preferences.TimeZone = SelectedTimeZone;
                    User.Preferences.UnitMeasure = SelectedUnitMeasure;

                    // Persists the updated User under the "User" key so the preferences survive a
                    // restart.
                    await Extensions.AppProperties.Replace("User", User);
                    await NavigationService.CallActionViewModel(typeof(VehicleViewModel), Enum.Action.RealTime);
                }
                catch (Exception ex)
                {
                    SendException(ex, ExceptionCode.ERROR_SAVE_PREFERENCES_LOCAL);
                }
            }
            else
                ToastService.ShortAlert(TranslateService.Get("strOffline"));

            // Logged even when offline, so this event does not prove the change was saved.
            if (!IsRealTime)
            {
                AnalyticsSendEvent(Trace.Feature, "RealTime disabled");
            }
        }

        private async Task SavePreferences()
        {
           try
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    AnalyticsSendEvent(Trace.ButtonTapEvent, "SaveChanges");
                    await ShowProgressDialog();
                    if (await preferenceService.SavePreferenceUser(User.Security, CreateDto()))
                    {
                        SaveChangesLocal();
                        // The success dialog is shown only when the server accepts the save.
                        DialogService.ShowDialog(TranslateService.Get("strSaveSuccessful"), "");
                    }
                }
                else
                {
                    ToastService.ShortAlert(TranslateService.Get("strOffline"));
                }
            }
            catch (Exception ex)
            {
                SendException(ex, ExceptionCode.ERROR_SAVE_PREFERENCES);
            }
            finally
            {
                HideProgressDialog();
            }
        }

        #endregion
    }
}
