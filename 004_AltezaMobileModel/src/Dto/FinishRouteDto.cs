using Alteza.Mobile.Model.Traffic;

namespace Alteza.Mobile.Model.Dto
{
    /// <summary>
    /// A route as the route server answered its finishing; StatusCode is the HTTP status name.
    /// </summary>
    public class FinishRouteDto : FinishRouteModel
    {
        public string StatusCode { get; set; }
    }
}
