using Alteza.Mobile.Cross.Facade;
using Alteza.Mobile.Cross.Providers.Phone;
using Alteza.Mobile.Cross.ViewModels.Interfaces;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Vehicle;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Services.Vehicle
{
    /// <summary>
    /// Shared vehicle state for all views: the vehicle list, the live feed and the selected
    /// vehicle.
    /// </summary>
    public interface ISynchronizedService
    {
        /// <summary>
        /// Raised when an event update arrives.
        /// </summary>
        event EventHandler<EventUpdate> OnEventUpdate;
        /// <summary>
        /// Raised for each live location update.
        /// </summary>
        event EventHandler<EventModel> OnLocationUpdate;
        /// <summary>
        /// Raised when a vehicle is chosen from a list, so other views can follow the selection.
        /// </summary>
        event EventHandler<EventModel> OnVehicleSelectedFromList;

        List<CommandSource> CommandReceived { get; }
        IInterrogateFacade InterrogateService { get; }
        bool IsRealTimeConnected { get; }
        ILocationService LocationService { get; }
        IPhoneService PhoneService { get; }
        UserModel User { get; set; }
        ObservableCollection<EventModel> Vehicles { get; set; }

        /// <summary>
        /// Loads the user's vehicles into Vehicles; the bool reports the outcome.
        /// </summary>
        Task<bool> GetVehicles(UserModel userModel);
        Task<EventModel> GetVehicle(UserModel userModel, string serviceCode);
        /// <summary>
        /// The overload with an ISyncEvent also links that view's search results to the shared
        /// list.
        /// </summary>
        void Init(SourceAction sourceAction, ISyncEvent syncEvent, string viewName);
        void Init(SourceAction sourceAction, string viewName);
        /// <summary>
        /// Starts or stops the live feed depending on the flag.
        /// </summary>
        Task RealTimeManager(bool realTimeEnable);
        void SetVehicleSelected(EventModel vehicle);
    }
}
