using System.Collections.ObjectModel;
using Alteza.Mobile.Model.Alarm;
using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.Traffic
{
    /// <summary>
    /// One leg of a route: ends, addresses, totals and steps.
    /// </summary>
    public class LegModel : NotifyPropertyChange
    {
        public AttributeModel Distance { get; set; }
        public AttributeModel Duration { get; set; }
        public string EndAddress { get; set; }
        public LocationModel EndLocation { get; set; }
        public string StartAddress { get; set; }
        public LocationModel StartLocation { get; set; }
        public ObservableCollection<StepModel> Steps { get; set; }
    }
}
