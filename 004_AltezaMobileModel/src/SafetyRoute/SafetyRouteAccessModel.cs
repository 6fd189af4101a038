namespace Alteza.Mobile.Model.SafetyRoute
{
    /// <summary>
    /// Whether the user may use safe trips, and in which product version.
    /// </summary>
    public class SafetyRouteAccessModel
    {
        public string ProductVersion { get; set; }
        public bool UserAccess { get; set; }
    }
}
