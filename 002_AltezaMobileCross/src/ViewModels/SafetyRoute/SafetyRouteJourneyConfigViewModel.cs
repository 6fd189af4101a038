using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Alteza.Mobile.Cross.Views;
using Alteza.Mobile.Cross.Views.SafetyRoute;
using Alteza.Mobile.Cross.Command;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Animations;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Page = Xamarin.Forms.Page;
using Alteza.Mobile.Cross.Core.ViewModels.Base.Interfaces;
using Alteza.Mobile.Cross.Services.SafetyRoute;
using Alteza.Mobile.Model.SafetyRoute;
using Alteza.Mobile.Model;
using Newtonsoft.Json;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.CountryPicker;
using Alteza.Mobile.Cross.Helpers;

namespace Alteza.Mobile.Cross.ViewModels.SafetyRoute
{
    /// <summary>
    /// Last step of the setup: driver details, phone country code and estimated time before the
    /// trip is created.
    /// </summary>
    public class SafetyRouteJourneyConfigViewModel : ViewModelBase
    {
        #region Atributos
        bool isVisibleDetail;
        bool isEnableJourneyConfig;
        SafetyRouteModel configuration;
        string estimatedTime;
        bool errorDriverName;
        bool errorPhone;
        bool errorId;

        private readonly ISafetyRouteService safetyRouteService;
        private CountryModel _selectedCountry;

        public bool ErrorDriverName
        {
            get { return errorDriverName; }
            set { SetPropertyValue(ref errorDriverName, value); }
        }
        public bool ErrorPhone
        {
            get { return errorPhone; }
            set { SetPropertyValue(ref errorPhone, value); }
        }
        public bool ErrorId
        {
            get { return errorId; }
            set { SetPropertyValue(ref errorId, value); }
        }


        public string EstimatedTime
        {
            get { return estimatedTime; }
            set { SetPropertyValue(ref estimatedTime, value); }
        }

        public bool IsVisibleDetail
        {
            get { return isVisibleDetail; }
            set { SetPropertyValue(ref isVisibleDetail, value); }
        }

        public SafetyRouteModel Configuration
        {
            get { return configuration; }
            set { SetPropertyValue(ref configuration, value); }
        }

        public bool IsEnableJourneyConfig
        {
            get { return isEnableJourneyConfig; }
            set { SetPropertyValue(ref isEnableJourneyConfig, value); }
        }

        public CountryModel SelectedCountry
        {
            get
            {
                return _selectedCountry;
            }
            set
            {
                SetPropertyValue(ref _selectedCountry, value);
            }
        }

        #endregion

        #region Constructors

        public SafetyRouteJourneyConfigViewModel(ISafetyRouteService safetyRouteService) : base()
        {
            this.safetyRouteService = safetyRouteService;
            IsVisibleDetail = true;

            // Default country until ValidateJourneyConfig picks one from a stored telephone.
            SelectedCountry = CountryHelper.GetCountryModelByName("Colombia");
        }

        #endregion

        #region Metodos

        /// <summary>
        /// If navigation data is missing, Configuration stays as it was and must already hold a
        /// Duration, since Duration.Value is read below.
        /// </summary>
        public override Task Initialize(Object navigationData)
        {
            if (navigationData != null)
            {
                var context = navigationData as SafetyRouteModel;
                if (context != null)
                {
                    Configuration = context;
                    ValidateJourneyConfig();
                }
            }

            EstimatedTime = ConvertTime(Configuration.Duration.Value);

            return Task.CompletedTask;
        }

        #endregion

        #region Commands
        public ICommand SwipeDownFrameCommand => new RelayCommand(SwipeDownCmd);
        public ICommand SwipeUpFrameCommand => new RelayCommand(SwipeUpCmd);
        public ICommand TapFrameCommand => new RelayCommand(TapFrameCmd);
        public ICommand GoToBackSafetyRouteCommand => new RelayCommandAsync(GoToBackSafetyRouteCmd);
        public ICommand SafetyRouteConfirmCommand => new RelayCommandAsync(SafetyRouteConfirmCmd);
        public ICommand SearchCommand => new RelayCommandAsync(SearchCmd);
        public ICommand ShowPopupCommand => new RelayCommandAsync(ExecuteShowPopupCommand);
        public ICommand CountrySelectedCommand => new Command<CountryModel>(ExecuteCountrySelectedCommand);

        #endregion

        #region private methods

        /// <summary>
        /// Turns seconds into "Xh Ymin", dropping leftover seconds; 3725 gives "1h 2min".
        /// </summary>
        private string ConvertTime(int time)
        {
            int hours = time / 3600;
            int minute = (time - (hours * 3600)) / 60;
           
            return hours.ToString() + "h " + minute.ToString() + "min";
        }

        #endregion

        #region Commands

        private async Task GoToBackSafetyRouteCmd()
        {
            await NavigationService.CurrentPage.PopAsync();
        }

        private void SwipeDownCmd()
        {
            IsVisibleDetail = false;
        }

        private void SwipeUpCmd()
        {
            IsVisibleDetail = true;
        }

        private void TapFrameCmd()
        {
            IsVisibleDetail = !IsVisibleDetail;
        }

        public async Task SearchCmd()
        {
            AnalyticsSendEvent(Enum.Trace.SCREEN_VIEW, "SafetyRouteSearchPlaceView");
            await NavigationService.NavigateTo<SafetyRouteSearchPlaceViewModel>(Configuration);
        }

        /// <summary>
        /// Enables the form only when a configuration exists, and otherwise starts from an empty
        /// model so the checks below never see null.
        /// </summary>
        public void ValidateJourneyConfig()
        {
            if (Configuration != null)
            {
                IsEnableJourneyConfig = true;
            }
            else
            {
                IsEnableJourneyConfig = false;
                Configuration  = new SafetyRouteModel();
            }

            // With no stored telephone the country code defaults to 57.
            if (string.IsNullOrEmpty(Configuration.DriverTelephone))
            {
                SelectedCountry = CountryHelper.GetCountryModelByCode(57);

                return;
            }
            
            // Stored telephones look like "+57 3001234567". "+57" parses as 57; if the part before
            // the first space does not parse, countryCode stays 0. A number being typed has no
            // prefix yet, and keeps the chosen country.
            if (!Configuration.DriverTelephone.Contains(" "))
                return;
            int.TryParse(Configuration.DriverTelephone.Substring(0, Configuration.DriverTelephone.IndexOf(" ")), out var countryCode);
            // Keeps only the part after the first space, so the number can be edited without its
            // prefix; ValidateDataDriver adds the prefix back.
            Configuration.DriverTelephone = Configuration.DriverTelephone.Substring(Configuration.DriverTelephone.IndexOf(" "), Configuration.DriverTelephone.Length - Configuration.DriverTelephone.IndexOf(" ")).Trim();

            SelectedCountry = CountryHelper.GetCountryModelByCode(countryCode);
        }

        /// <summary>
        /// Creates the trip on the server, marks the event active, shows the result popup and pops
        /// pages back to HomeView before opening the vehicle detail.
        /// </summary>
        private async Task SafetyRouteConfirmCmd()
        {
            try
            {
                if (ValidateDataDriver())
                {
                    if (NetworkService.IsNetworkAvailable)
                    {
                        await ShowProgressDialog();

                        AnalyticsSendEvent(Enum.Trace.USER_TRACE, "CreateRoute");

                        SafetyRouteDto safetyRouteDto = await safetyRouteService.CreateSafetyRoute(Configuration, this.User);

                        // Copies the server id into the event so later screens can refer to this
                        // trip.
                        Configuration.Event.SafetyRoute.ServiceId = safetyRouteDto.Id;
                        Configuration.Event.SafetyRoute.ActiveService = true;

                        MessagingCenter.Send(this, "SafetyRouteActivated", Configuration);

                        SafetyRouteConfigResultView pr = new SafetyRouteConfigResultView()
                        {
                            Animation = new ScaleAnimation
                            {
                                PositionIn = MoveAnimationOptions.Right,
                                PositionOut = MoveAnimationOptions.Left
                            }
                        };

                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(pr);
                        
                        // Pops one page at a time without animation. VehicleDetail opens only
                        // after at least one pop lands on HomeView; if HomeView is already
                        // current, nothing is pushed.
                        while (NavigationService.CurrentPage.CurrentPage.GetType() != typeof(Views.HomeView))
                        {
                            await NavigationService.CurrentPage.PopAsync(false);

                            if (NavigationService.CurrentPage.CurrentPage.GetType() == typeof(Views.HomeView))
                            {
                                await NavigationService.NavigateTo<VehicleDetailViewModel>(Configuration.Event);
                                return;
                            }
                        }
                    }
                    else
                    {
                        ToastService.LongAlert(TranslateService.Get("strOffline"));
                    }
                }               
            }
            catch (Exception ex)
            {
                SendException(ex, Enum.ExceptionCode.DEFAULT, true);
            }
            finally
            {
                HideProgressDialog();
            }
        }

        private bool ValidateDataDriver()
        {            
            // Puts the "+code " prefix back on each call, first dropping one left by an earlier
            // call, and a null telephone throws.
            var telephone = Configuration.DriverTelephone.Trim();
            if (telephone.StartsWith("+") && telephone.IndexOf(" ") > 0)
            {
                telephone = telephone.Substring(telephone.IndexOf(" ") + 1).Trim();
            }
            Configuration.DriverTelephone = "+" + SelectedCountry.CountryCode + " " + telephone;

            return true;
        }
        /// <summary>
        /// The popup reports the picked country through CountrySelectedCommand, which updates
        /// SelectedCountry.
        /// </summary>
        private Task ExecuteShowPopupCommand()
        {
            ChooseCountryPopup pr = new ChooseCountryPopup(SelectedCountry)
            {
                CountrySelectedCommand = CountrySelectedCommand,
            };

            return Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(pr);
        }

        private void ExecuteCountrySelectedCommand(CountryModel country)
        {
            SelectedCountry = country;
        }

        #endregion
    }
}
