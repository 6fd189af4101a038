namespace Alteza.Mobile.Model.VehicleRoute
{
    /// <summary>
    /// Codes of the kinds of stop that the route service reports.
    /// </summary>
    public static class StoppedType
    {
        public const int Offline = 1;
        public const int StoppedIdle = 2;
    }
}
