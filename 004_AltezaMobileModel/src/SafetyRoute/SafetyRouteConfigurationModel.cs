namespace Alteza.Mobile.Model.SafetyRoute
{
    /// <summary>
    /// What the safe-trip setup screens are opened with.
    /// </summary>
    public class SafetyRouteConfigurationModel
    {
        public SafetyRouteAccessModel AccessModel { get; set; }
        public SafetyRouteModel Configuration { get; set; }
    }
}
