using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Services.TrafficControl;
using Alteza.Mobile.Model.Traffic;

namespace Alteza.Mobile.Cross.ViewModels
{
    /// <summary>
    /// Modal address search that writes the chosen text back into the AssignRouteViewModel it was
    /// opened from.
    /// </summary>
    public class SearchPlaceViewModel : ViewModelBase
    {
        #region properties
        public AssignRouteViewModel AssignRouteViewModel { get; set; }
        #endregion

        #region variables

        private readonly IGooglePlacesService googlePlacesService;
        private string placeHolderSearch;
        private List<GooglePlacesModel> places;
        private string searchText;
        #endregion

        #region constructor

        public SearchPlaceViewModel(IGooglePlacesService googlePlacesService)
        {
            this.googlePlacesService = googlePlacesService;
        }
        #endregion

        #region methods

        /// <summary>
        /// With a destination already set, the search edits the destination; otherwise it edits the
        /// starting location.
        /// </summary>
        public override Task Initialize(object navigationData)
        {
            if (navigationData != null)
                if (navigationData is AssignRouteViewModel model)
                {
                    AssignRouteViewModel = model;
                    
                    if (AssignRouteViewModel.TrafficControl.HasDestination)
                    {
                        SearchText = AssignRouteViewModel.Destination;
                    }
                    else
                    {
                        PlaceHolderSearch = TranslateService.Get("strStartDirection");
                        SearchText = AssignRouteViewModel.CurrentLocation;
                    }
                }

            return Task.CompletedTask;
        }

        /// <summary>
        /// The getter computes the text from the route's state and ignores the stored field; the
        /// setter only raises the change notification.
        /// </summary>
        public string PlaceHolderSearch
        {
            get
            {
                if (AssignRouteViewModel != null)
                {
                    if (AssignRouteViewModel.TrafficControl.HasDestination)
                        return TranslateService.Get("strWhereItGoes");

                    return TranslateService.Get("strStartDirection");
                }

                return TranslateService.Get("strWhereItGoes");
            }
            set => SetPropertyValue(ref placeHolderSearch, value);
        }

        public List<GooglePlacesModel> Places { get => places; set => SetPropertyValue(ref places, value); }

        public string SearchText
        {
            get => searchText;
            set => SetPropertyValue(ref searchText, value);
        }
        #endregion

        #region command

        public ICommand HideSearchCommand => new RelayCommandAsync(HideSearch);

        public ICommand SelectedPlaceCommand => new RelayCommandAsync<GooglePlacesModel>(SelectedPlacecmdAsync);

        #endregion

        #region private

        /// <summary>
        /// Searches only once the text has at least 4 characters; null or shorter text does
        /// nothing, not even the offline toast.
        /// </summary>
        public void SearchPlace()
        {
            if (SearchText?.Length >= 4)
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    Places = googlePlacesService.GetGooglePlaces(SearchText);
                }
                else
                {
                    ToastService.LongAlert(TranslateService.Get("strOffline"));
                }
            }
        }

        /// <summary>
        /// hide search and update the route address
        /// </summary>
        /// <returns></returns>
        private async Task HideSearch()
        {
            try
            {
                // AssignRouteViewModel is null when the screen was opened without one, which
                // throws here and ends in SendException without navigating back.
                if (AssignRouteViewModel.TrafficControl.HasDestination)
                {
                    AssignRouteViewModel.Destination = SearchText;
                }
                else
                {
                    AssignRouteViewModel.CurrentLocation = SearchText;
                }

                await NavigationService.GoBackModal();
            }
            catch (Exception e)
            {
                SendException(e);
            }
        }

        /// <summary>
        /// seleccionar del auto complete
        /// </summary>
        /// <param name="googlePlace"></param>
        /// <returns></returns>
        private async Task SelectedPlacecmdAsync(GooglePlacesModel googlePlace)
        {
            try
            {
                // The picked suggestion replaces the typed text before it is copied into the
                // route.
                SearchText = googlePlace.Description;

                if (AssignRouteViewModel.TrafficControl.HasDestination)
                {
                    AssignRouteViewModel.Destination = SearchText;
                }
                else
                {
                    AssignRouteViewModel.CurrentLocation = SearchText;
                }

                //limpiar las opciones mostradas
                Places = new List<GooglePlacesModel>();

                await NavigationService.GoBackModal();
            }
            catch (Exception e)
            {
                SendException(e);
            }
        }
        #endregion
    }
}
