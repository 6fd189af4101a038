using System;
using System.Collections.Generic;
using Alteza.Mobile.Model.Base;
using Alteza.Mobile.Model.Enumerations;

namespace Alteza.Mobile.Model.VehicleRoute
{
    /// <summary>
    /// One segment of today's route: moving or stopped, with its events and stops.
    /// </summary>
    public class VehicleRouteEventModel : NotifyPropertyChange
    {
        bool selected;

        public string ServiceCode { get; set; }
        public VehicleState State { get; set; }
        public string InitialAddress { get; set; }
        public string EndAddress { get; set; }
        public DateTime InitialDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Time { get; set; }
        public string TimeTs { get; set; }
        public double TimeTm { get; set; }
        public double Distance { get; set; }
        public int Ignition { get; set; }
        public List<EventDayModel> Events { get; set; }
        public List<StoppedEventModel> StoppedEvents { get; set; }
        public bool HasStoppedEvents { get; set; }
        public StoppedEventModel StoppedOffEvent { get; set; }
        public StoppedEventModel StoppedIdleEvent { get; set; }
        public bool Selected { get => selected; set => SetPropertyValue(ref selected, value); }
    }
}
