namespace Alteza.Mobile.Model.VehicleRoute
{
    /// <summary>
    /// A stop within a route segment. StoppedType holds one of the StoppedType codes.
    /// </summary>
    public class StoppedEventModel
    {
        public int StoppedType { get; set; }
        public string Time { get; set; }
        public string TimeFormatString { get; set; }
        public int Ignition { get; set; }
    }
}
