using System.Collections.ObjectModel;
using Alteza.Mobile.Model.Traffic;

namespace Alteza.Mobile.Model.Dto
{
    /// <summary>
    /// Finished routes found, with the HTTP status name of the answer.
    /// </summary>
    public class EndRouteDto
    {
        public ObservableCollection<EndRouteModel> EndRoutes { get; set; }
        public string StatusCode { get; set; }
    }
}
