using Alteza.Mobile.Model.Traffic;

namespace Alteza.Mobile.Model.Dto
{
    /// <summary>
    /// A route as the route server answered an assignment; StatusCode is the HTTP status name
    /// ("Created", "Conflict", ...).
    /// </summary>
    public class AssignRouteDto : FinishRouteModel
    {
        public string StatusCode { get; set; }
    }
}
