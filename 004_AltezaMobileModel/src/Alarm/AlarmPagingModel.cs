/*
 * Holds one page of alarms. The constructor starts Alarms as an empty collection, so it is
 * non-null until someone assigns null. Count and Pager are plain values.
 */
using System.Collections.ObjectModel;
using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.Alarm
{
    public class AlarmPagingModel : NotifyPropertyChange
    {
        private ObservableCollection<AlarmModelV2> alarms;
        public ObservableCollection<AlarmModelV2> Alarms { get => alarms; set => SetPropertyValue(ref alarms, value); }
        public int Count { get; set; }
        public PagingModel Pager { get; set; }
        public AlarmPagingModel()
        {
            Alarms = new ObservableCollection<AlarmModelV2>();
        }
    }

}
