using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Services.Vehicle;
using Alteza.Mobile.Cross.ViewModels.SafetyRoute;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Vehicle;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.ViewModels
{
    /// <summary>
    /// Lists synchronized vehicles for single selection. When opened from the safe-route
    /// configuration, it narrows the list and preselects that configuration's vehicle.
    /// </summary>
    public class VehiclesListViewModel : ViewModelBase
    {
        #region CONSTRUCTOR
        public VehiclesListViewModel(ISynchronizedService synchronizedService)
        {
            this.synchronizedService = synchronizedService;
        }
        #endregion

        #region PROPIEDADES
        private object parentViewModel;
        public bool HasVehicles
        {
            get => hasVehicles;
            set => SetPropertyValue(ref hasVehicles, value);
        }

        public ObservableCollection<VehicleListModel> VehiclesSource
        {
            get => vehiclesSource;
            set => SetPropertyValue(ref vehiclesSource, value);
        }

        public string SelectedVehicleId
        {
            get => selectedVehicleId;
            set => SetPropertyValue(ref selectedVehicleId, value);
        }

        public bool CanSelect
        {
            get => canSelect;
            set => SetPropertyValue(ref canSelect, value);
        }

        #region PRIVATE
        private readonly ISynchronizedService synchronizedService;
        private bool hasVehicles;
        private ObservableCollection<VehicleListModel> vehiclesSource;
        private string selectedVehicleId;
        private bool canSelect;
        #endregion

        #region COMMAND
        public ICommand LoadVehicleCommand => new RelayCommand(LoadVehicleCmd);

        public ICommand SelectedVehicleCommand => new RelayCommandAsync(SelectVehicleCmd, () => CanSelect);

        public ICommand CheckedVehicleCommand => new RelayCommand<VehicleListModel>(CheckedVehicleCmd);

        public ICommand SelectItemCommand => new Xamarin.Forms.Command<ItemTappedEventArgs>(SelectItemCmd);

        public ICommand GoToBackCommand => new RelayCommandAsync(GoToBackCmd);
        #endregion
        #endregion

        #region NAVEGATION METHODS
        /// <summary>
        /// InitializeParent must run before loading, because MapToVehicleList reads
        /// SelectedVehicleId to set the initial check.
        /// </summary>
        public override Task Initialize(object navigationData)
        {
            if (navigationData != null)
            {
                parentViewModel = navigationData;
                InitializeParent();
            }

            LoadVehicleCmd();

            return Task.CompletedTask;
        }

        private void InitializeParent()
        {
            if (parentViewModel != null)
            {
                if (parentViewModel is SafetyRouteConfigurationViewModel safetyRouteConfiguration && safetyRouteConfiguration.Configuration != null)
                {
                    if (safetyRouteConfiguration.Configuration.PhysicalId != null)
                    {
                        // PhysicalId is matched against each vehicle's DisplayName when the list
                        // is built.
                        SelectedVehicleId = safetyRouteConfiguration.Configuration.PhysicalId;
                    }
                }
            }
        }
        #endregion

        #region COMMANDS METHODS
        /// <summary>
        /// GetVehicles catches its own exceptions, so this outer catch only sees errors thrown
        /// outside that call.
        /// </summary>
        private void LoadVehicleCmd()
        {
            IsBusy = true;
            try
            {
                GetVehicles();
            }
            catch (Exception ex)
            {
                SendException(ex, Enum.ExceptionCode.ERROR_GET_VEHICLES);
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion

        #region PRIVATE METHODS
        public void GetVehicles()
        {
            try
            {
                FilterVehicles(MapToVehicleList(synchronizedService.Vehicles));
            }
            catch (Exception ex)
            {
                SendException(ex, Enum.ExceptionCode.ERROR_GET_VEHICLES);
            }
        }

        private void FilterVehicles(ObservableCollection<VehicleListModel> data)
        {
            VehiclesSource = data;

            SafetyRouteFilters();

            HasVehicles = VehiclesSource.Any();
            CanSelect = VehiclesSource.Any(p => p.IsChecked == true);
        }

        /// <summary>
        /// For safe-route setup, only vehicles without an active safe-route service and not moving
        /// stay selectable. A preselected vehicle filtered out here leaves CanSelect false.
        /// </summary>
        private void SafetyRouteFilters()
        {
            if (parentViewModel != null && parentViewModel is SafetyRouteConfigurationViewModel)
            {
                // A vehicle without Event.SafetyRoute data has no active safe-route service.
                VehiclesSource = new ObservableCollection<VehicleListModel>(VehiclesSource.ToList()
                                     .FindAll(p => (p.Event.SafetyRoute == null || p.Event.SafetyRoute.ActiveService == false) && p.Event.State != VehicleState.Moving));
            }
        }

        private ObservableCollection<VehicleListModel> MapToVehicleList(ObservableCollection<EventModel> data)
        {
            var temp = new ObservableCollection<VehicleListModel>();

            // Null or empty input yields an empty collection, so HasVehicles becomes false instead
            // of throwing.
            if (data != null && data.Any())
            {
                foreach (EventModel item in data)
                {
                    temp.Add(new VehicleListModel()
                    {
                        Event = item,
                        IsChecked = SelectedVehicleId == item.DisplayName,
                    });
                }
            }
            return temp;
        }

        /// <summary>
        /// First throws when nothing is checked. The CanSelect guard on the command normally
        /// prevents that, and the catch reports it otherwise.
        /// </summary>
        private async Task SelectVehicleCmd()
        {
            try
            {
                var vehicle = VehiclesSource.First(p => p.IsChecked == true).Event;

                if (NetworkService.IsNetworkAvailable)
                {
                    // Listeners subscribe to "VehicleSelected" with this view model type as
                    // sender. The payload is the EventModel, not the list item.
                    MessagingCenter.Send(this, "VehicleSelected", vehicle);
                    await NavigationService.CurrentPage.PopAsync();
                }

                else
                {
                    ToastService.ShortAlert(TranslateService.Get("strOffline"));
                }
            }
            catch (Exception ex)
            {
                SendException(ex);
            }
            finally
            {
                HideProgressDialog();
            }
        }

        /// <summary>
        /// Keeps at most one vehicle checked. Tapping the checked vehicle clears it first and then
        /// the toggle re-checks it, so a tap never unchecks.
        /// </summary>
        private void CheckedVehicleCmd(VehicleListModel vehicle)
        {
            if (VehiclesSource.Any(p => p.IsChecked == true))
            {
                VehiclesSource.First(p => p.IsChecked == true).IsChecked = false;
            }

            vehicle.IsChecked = !vehicle.IsChecked;
            // CanSelect feeds the select command's can-execute predicate.
            CanSelect = VehiclesSource.Any(p => p.IsChecked == true);
        }

        private void SelectItemCmd(ItemTappedEventArgs e)
        {
            if (e.Item is VehicleListModel selectedItem)
            {
                CheckedVehicleCmd(selectedItem);
            }
        }

        private async Task GoToBackCmd()
        {
            await NavigationService.CurrentPage.PopAsync();
        }
        #endregion
    }
}
