using System;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Collections.Generic;
using Xamarin.Forms;
using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Services.TrafficControl;
using Alteza.Mobile.Cross.Views.SafetyRoute;
using Alteza.Mobile.Model.SafetyRoute;
using Alteza.Mobile.Model.Traffic;
using Alteza.Mobile.Cross.Views;
using Alteza.Mobile.Cross.ViewModels;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using System.Linq;
using Alteza.Mobile.Cross.Core.ViewModels.Base.Interfaces;


namespace Alteza.Mobile.Cross.ViewModels.SafetyRoute
{
    /// <summary>
    /// Destination search: looks up places by text, resolves the chosen place to coordinates and
    /// checks that a route exists from the origin.
    /// </summary>
    public class SafetyRouteSearchPlaceViewModel : ViewModelBase
    {
        #region Attributes        

        string placeHolderSearch;
        List<GooglePlacesModel> places;
        string searchText;
        bool foundPlaces;
        SafetyRouteModel configuration;
        private readonly IGooglePlacesService googlePlacesService;

        #endregion

        #region Constructors
        public SafetyRouteSearchPlaceViewModel(IGooglePlacesService googlePlacesService)
        {
            this.googlePlacesService = googlePlacesService;
            FoundPlaces = false;
        }

        public override Task Initialize(Object navigationData)
        {
            if (navigationData != null)
            {
                var context = navigationData as SafetyRouteModel;
                if (context != null)
                {
                    Configuration = context;

                    // Reopening with a destination already set repeats the search with it. A null
                    // address also passes this check, and SearchPlace then does nothing.
                    if (context.ArrivalAddress != String.Empty)
                    {
                        SearchText = context.ArrivalAddress;
                        SearchPlace();
                    }
                }
            }

            return Task.CompletedTask;
        }

        #endregion

        #region Properties

        public SafetyRouteModel Configuration
        {
            get { return configuration; }
            set { SetPropertyValue(ref configuration, value); }
        }

        public AssignRouteViewModel AssignRouteViewModel { get; set; }
        /// <summary>
        /// Ignores the backing field; the text always comes from AssignRouteViewModel and the
        /// translations.
        /// </summary>
        public string PlaceHolderSearch
        {
            get
            {
                if (AssignRouteViewModel != null)
                {
                    if (AssignRouteViewModel.TrafficControl.HasDestination)
                    {
                        return TranslateService.Get("strWhereItGoes");
                    }
                    else
                    {
                        return TranslateService.Get("strStartDirection");
                    }
                }
                else
                {
                    return TranslateService.Get("strWhereItGoes");
                }
            }

            set
            {
                SetPropertyValue(ref placeHolderSearch, value);
            }
        }

        public List<GooglePlacesModel> Places
        {
            get { return places; }
            set { SetPropertyValue(ref places, value); }
        }

        public string SearchText
        {
            get { return searchText; }
            set { SetPropertyValue(ref searchText, value); }
        }

        public bool FoundPlaces
        {
            get { return foundPlaces; }
            set { SetPropertyValue(ref foundPlaces, value); }
        }

        #endregion

        #region Commands
        public ICommand GoToBackSafetyRouteCommand => new RelayCommandAsync(GoToBackSafetyRouteCmd);
        public ICommand SelectItemCommand => new Command<ItemTappedEventArgs>(SelectItemCmd);
        public ICommand GoToMapCommand => new RelayCommandAsync(GoToMapCmd);

        #endregion

        #region private methods

        /// <summary>
        /// Searches only from 4 characters on. FoundPlaces turns true before the network check, so
        /// it stays true offline too.
        /// </summary>
        public void SearchPlace()
        {
            if (SearchText?.Length >= 4)
            {
                FoundPlaces = true;

                if (NetworkService.IsNetworkAvailable)
                {
                    // Synchronous call on the calling thread; a null result would throw on Count.
                    Places = googlePlacesService.GetGooglePlacesV2(SearchText);

                    if (Places.Count == 0)
                    { 
                        AnalyticsSendEvent(Enum.Trace.USER_TRACE, "NoPlacesFound", new Dictionary<string, string>()
                        {
                            { "SERVICECODE", Configuration.PhysicalId },
                            { "SEARCHTEXT", SearchText }
                        });
                    }
                    
                }
                else
                {
                    ToastService.LongAlert(TranslateService.Get("strOffline"));
                }
            }
        }

        #endregion

        #region Commands

        private async Task GoToBackSafetyRouteCmd()
        {
            await NavigationService.CurrentPage.PopAsync();
        }

        private async Task GoToMapCmd()
        {
            await GoToMap();
        }

        /// <summary>
        /// async void: an exception thrown here outside GoToSafetyRouteJourney's own catch cannot
        /// be awaited by the caller.
        /// </summary>
        private async void SelectItemCmd(ItemTappedEventArgs e)
        {
            GooglePlacesModel googlePlacesModel = e.Item as GooglePlacesModel;

            if (googlePlacesModel != null)
            {
                await GoToSafetyRouteJourney(googlePlacesModel);
            }
        }

        private async Task GoToSafetyRouteJourney(GooglePlacesModel googlePlacesModel)
        {
            try
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    await ShowProgressDialog();
                    // Address is stored before the lookup, so it stays changed even if the lookup
                    // then fails.
                    Configuration.ArrivalAddress = googlePlacesModel.Description;
                    var placeDetail = await googlePlacesService.GetLocationPlace(googlePlacesModel.PlaceId);

                    // First() throws when the place has no results; the catch below reports it.
                    Configuration.ArrivalLatitude = placeDetail.Results.First().Latitude;
                    Configuration.ArrivalLongitude = placeDetail.Results.First().Longitude;
                    Configuration.ArrivalPlace = placeDetail;


                    // Shows its own progress dialog and hides it in finally; the outer finally
                    // then hides again.
                    await GetLocationNameCmd();
                }
                else
                {
                    ToastService.LongAlert(TranslateService.Get("strOffline"));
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

        private async Task GetLocationNameCmd()
        {
            try
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    await ShowProgressDialog();

                    // Both lists are ordered latitude, longitude.
                    var polyline = await googlePlacesService.GetPolylineRouteFromCoordinate(new List<double> { Configuration.OriginLatitud, Configuration.OriginLongitud},
                        new List<double> {Configuration.ArrivalLatitude, Configuration.ArrivalLongitude },Configuration.Event
                        );

                    // A null Duration means no route was found; Duration is needed later to
                    // compute the estimated time.
                    if (polyline.Duration != null)
                    {
                        Configuration.Distance = polyline.Distance;
                        Configuration.Duration = polyline.Duration;

                        AnalyticsSendEvent(Enum.Trace.SCREEN_VIEW, "SafetyRouteShortConfiguration");

                        await NavigationService.NavigateTo<SafetyRouteShortConfigurationViewModel>(Configuration);
                    }
                    else
                    {
                        await ShowNoRoutes();

                        AnalyticsSendEvent(Enum.Trace.USER_TRACE, "NoRoutesFound", new Dictionary<string, string>()
                        {
                            { "SERVICECODE", configuration.PhysicalId },
                            { "ORIGIN", Configuration.OriginAddress },
                            { "DESTINATION", Configuration.ArrivalAddress }
                        });
                    }
                }
                else
                {
                    ToastService.LongAlert(TranslateService.Get("strOffline"));
                }
            }
            catch (Exception ex)
            {
                SendException(ex, Enum.ExceptionCode.ERROR_ASSIGN_ROUTE, true);
            }
            finally
            {
                HideProgressDialog();
            }

        }

        /// <summary>
        /// Pushes the popup first, then initializes its view model with the current configuration,
        /// because the view builds its own binding context.
        /// </summary>
        private async Task ShowNoRoutes()
        {

            AnalyticsSendEvent(Enum.Trace.USER_TRACE, "NoRoutesToLocation");

            var noRoutesContext = Configuration;

            SafetyRouteNoRoutesView pr = new SafetyRouteNoRoutesView()
            {
                Animation = new ScaleAnimation
                {
                    PositionIn = MoveAnimationOptions.Right,
                    PositionOut = MoveAnimationOptions.Left
                }
            };

            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(pr);

            if (pr.BindingContext is IViewModelBase vm)
            {
                await vm.Initialize(noRoutesContext);
            }
        }

        private async Task GoToMap()
        {
            AnalyticsSendEvent(Enum.Trace.SCREEN_VIEW, "SafetyRouteLocateInMap");
            await NavigationService.NavigateTo<SafetyRouteChooseLocationViewModel>(Configuration);
        }

        #endregion
    }
}
