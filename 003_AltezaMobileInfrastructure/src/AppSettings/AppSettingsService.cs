namespace Alteza.Mobile.Infrastructure.AppSettings
{
    /// <summary>
    /// Held by VehicleRouteView, which calls no member of it.
    /// </summary>
    public class AppSettingsService
    {
    }
}
