using Alteza.Mobile.Model.Base;
using Alteza.Mobile.Model.VehicleRoute;

namespace Alteza.Mobile.Model.Vehicle
{
    /// <summary>
    /// What the vehicle detail screen shows and which of its panels are visible.
    /// </summary>
    public class VehicleDetailModel : NotifyPropertyChange
    {
        EventModel eventModel;
        FuelLevelModel fuelLevel;
        bool isActiveSafetyRoute;
        bool isVisibleDetailGrid;
        bool isVisibleFuelLevel;
        bool isVisibleOptions;
        bool isVisibleShare;
        bool noSignal;

        public VehicleRouteModel VehicleRoute { get; set; }
        public EventModel Event { get => eventModel; set => SetPropertyValue(ref eventModel, value); }
        public FuelLevelModel FuelLevel { get => fuelLevel; set => SetPropertyValue(ref fuelLevel, value); }
        public bool IsActiveSafetyRoute { get => isActiveSafetyRoute; set => SetPropertyValue(ref isActiveSafetyRoute, value); }
        public bool IsVisibleDetailGrid { get => isVisibleDetailGrid; set => SetPropertyValue(ref isVisibleDetailGrid, value); }
        public bool IsVisibleFuelLevel { get => isVisibleFuelLevel; set => SetPropertyValue(ref isVisibleFuelLevel, value); }
        public bool IsVisibleOptions { get => isVisibleOptions; set => SetPropertyValue(ref isVisibleOptions, value); }
        public bool IsVisibleShare { get => isVisibleShare; set => SetPropertyValue(ref isVisibleShare, value); }
        public bool NoSignal { get => noSignal; set => SetPropertyValue(ref noSignal, value); }
    }
}
