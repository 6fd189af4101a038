using Alteza.Mobile.Model.Base;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Vehicle;

namespace Alteza.Mobile.Model.Traffic
{
    /// <summary>
    /// Screen state for route control: assigned route both as DTO and model, location and
    /// destination search, polyline and vehicle. Most setters notify the UI; CustomerId,
    /// UnitTimeZone and UserName do not.
    /// </summary>
    public class TrafficControlModelDto: NotifyPropertyChange
    {
        /// <summary>
        /// AssignedRoute and AssignedRouteModel are separate fields, so setting one leaves the
        /// other unchanged.
        /// </summary>
        AssignRouteDto assignedRoute;
        public AssignRouteDto AssignedRoute
        {
            get { return assignedRoute; }
            set { SetPropertyValue(ref assignedRoute, value); }
        }
        AssignRouteModel assignedRouteModel;
        public AssignRouteModel AssignedRouteModel
        {
            get { return assignedRouteModel; }
            set { SetPropertyValue(ref assignedRouteModel, value); }
        }

        string currentLocation;
        public string CurrentLocation
        {
            get { return currentLocation; }
            set { SetPropertyValue(ref currentLocation, value); }
        }
        
        public int CustomerId { get; set; }

        string destination;
        public string Destination
        {
            get { return destination; }
            set { SetPropertyValue(ref destination, value); }
        }

        /// <summary>
        /// Search text shared by location and destination lookup; FindLocation records which one it
        /// serves.
        /// </summary>
        string findDestinationOrLocation;
        public string FindDestinationOrLocation
        {
            get { return findDestinationOrLocation; }
            set { SetPropertyValue(ref findDestinationOrLocation, value); }
        }

        bool findLocation;
        public bool FindLocation
        {
            get { return findLocation; }
            set { SetPropertyValue(ref findLocation, value); }
        }

        bool hasDestination;
        public bool HasDestination
        {
            get { return hasDestination; }
            set { SetPropertyValue(ref hasDestination, value); }
        }

        bool isDestination;
        public bool IsDestination
        {
            get { return isDestination; }
            set { SetPropertyValue(ref isDestination, value); }
        }

        bool isLocation;
        public bool IsLocation
        {
            get { return isLocation; }
            set { SetPropertyValue(ref isLocation, value); }
        }

        PolylineExtendDto polyline;
        public PolylineExtendDto Polyline
        {
            get { return polyline; }
            set { SetPropertyValue(ref polyline, value); }
        }


        string stateRoute;
        public string StateRoute
        {
            get { return stateRoute; }
            set { SetPropertyValue(ref stateRoute, value); }
        }

        public int UnitTimeZone { get; set; }

        public string UserName { get; set; }

        EventModel vehicle;
        public EventModel Vehicle
        {
            get { return vehicle; }
            set { SetPropertyValue(ref vehicle, value); }
        }
    }
}
