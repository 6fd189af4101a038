namespace Alteza.Mobile.Model.Vehicle
{
    /// <summary>
    /// Device data of a vehicle.
    /// </summary>
    public class InfoVehicleModel
    {
        public string DeviceSerial { get; set; }
        public string Name { get; set; }
        public string ServiceCode { get; set; }
        public string State { get; set; }
        public string VinNumber { get; set; }
    }
}
