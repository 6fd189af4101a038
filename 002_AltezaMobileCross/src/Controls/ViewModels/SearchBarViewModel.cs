/*
 * Holds one FilterDto shared with a result list and pushes search text and filter changes to it.
 * Source is that list's view model; when it implements IResultSearch, ApplyFilters copies the
 * filter into it and awaits its ApplyFilters, and Refresh awaits its Refresh. Setting SearchText
 * writes the text into the filter and reapplies it at once. Initialize swaps in a FilterDto passed
 * as navigation data, and the filter page opens with the same FilterDto instance.
 */
using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.ViewModels;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Model.Dto;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Alteza.Mobile.Cross.Controls.ViewModels
{
    public class SearchBarViewModel : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// Assigning Filter applies it immediately, so the constructor and Initialize both trigger
        /// a search against whatever Source is set.
        /// </summary>
        private FilterDto filters;
        private FilterDto Filter
        {
            get { return filters; }
            set
            {
                SetPropertyValue(ref filters, value);
                ApplyFilters();
            }
        }

        public ICommand NavigateFilterCommand
        {
            get { return new RelayCommandAsync(NavigateFilterCmd); }
        }

        public ICommand SearchCommand
        {
            get { return new RelayCommand(SearchCmd); }
        }

        public ICommand RefreshCommand
        {
            get { return new RelayCommand(RefreshCmd); }
        }

        /// <summary>
        /// Manages the filter text that the data display source contains.
        /// </summary>
        private string searchText;
        public string SearchText
        {
            get { return searchText; }
            set
            {
                SetPropertyValue(ref searchText, value);
                // Each assignment reapplies the filters, so a bound text box searches on every
                // change.
                Filter.SearchText = value;
                SearchCmd();
            }
        }

        private object source;
        public object Source
        {
            get { return source; }
            set
            {
                // Stored straight into the filter without change notification; no search runs
                // until the next apply.
                source = value;
                Filter.Source = source;
            }
        }
        #endregion

        #region Constructor
        public SearchBarViewModel()
        {
            Filter = new FilterDto();
           
        }
        #endregion

        #region Methods

        /// <summary>
        /// Apply the search text with all the criteria available.
        /// </summary>
        public async void ApplyFilters()
        {
            // Declared async void, so callers cannot await it or see its errors; failures are
            // caught and reported here instead.
            try
            {
                var searchSource = Filter.Source as Alteza.Mobile.Cross.ViewModels.Interfaces.IResultSearch;
                if (searchSource != null)
                {
                    //Assign the filter information into the source before apply filters
                    searchSource.Filter = Filter;
                    await searchSource.ApplyFilters();
                }
            }
            catch (Exception ex)
            {
                SendException(ex, true);
            }
        }

        private async void Refresh()
        {
            try
            {
                var searchSource = Filter.Source as Alteza.Mobile.Cross.ViewModels.Interfaces.IResultSearch;
                if (searchSource != null)
                {
                    await searchSource.Refresh();
                }
            }
            catch (Exception ex)
            {
                SendException(ex, true);
            }
        }

        /// <summary>
        /// Clear all the filters
        /// </summary>
        public void ClearFilters()
        {
            // Groups and states are cleared before SearchText, so the single search started by the
            // SearchText setter already sees every criterion cleared.
            Filter.SelectedGroups = null;
            Filter.SelectedStates = null;
            SearchText = string.Empty;
        }

        public override Task Initialize(object navigationData)
        {
            if (navigationData != null)
            {
                var filter = navigationData as FilterDto;
                // Navigation data that is not a FilterDto is ignored and the current filter stays.
                if(filter != null)
                {
                    Filter = filter;
                    ApplyFilters();
                }
            }
            return Task.CompletedTask;
        }

        async Task NavigateFilterCmd()
        {
            if (NetworkService.IsNetworkAvailable)
            {
                try
                {
                    // The progress dialog is hidden in finally whether navigation succeeds or
                    // fails.
                    await ShowProgressDialog();
                    await NavigationService.NavigateTo<FilterViewModel>(Filter);
                }
                catch (Exception ex)
                {
                    SendException(ex, true);
                }
                finally
                {
                    HideProgressDialog();
                }
            }
            else
            {
                ToastService.ShortAlert(TranslateService.Get("strOffline"));
            }
        }

        void SearchCmd()
        {
            ApplyFilters();
        }
        void RefreshCmd()
        {
            Refresh();
        }

        #endregion
    }
}
