using System.Collections.ObjectModel;

namespace Alteza.Mobile.Model.Traffic
{
    /// <summary>
    /// Geocoding response: results and status.
    /// </summary>
    public class GeocodeModel
    {
        public ObservableCollection<ResultsLocationModel> Results { get; set; }
        public string Status { get; set; }
    }
}
