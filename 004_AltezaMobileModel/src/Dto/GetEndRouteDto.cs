namespace Alteza.Mobile.Model.Dto
{
    /// <summary>
    /// Search for finished routes of a vehicle; dates as "yyyy-MM-dd HH:mm:ss".
    /// </summary>
    public class GetEndRouteDto
    {
        public string ServiceCode { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string UserName { get; set; }
    }
}
