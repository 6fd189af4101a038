namespace Alteza.Mobile.Model.Dto
{
    /// <summary>
    /// Request for a vehicle's route on a day ("yyyyMMdd"), Difference hours from UTC.
    /// </summary>
    public class VehicleRouteDto
    {
        public string ServiceCode { get; set; }
        public string Date { get; set; }
        public int Difference { get; set; }
    }
}
