namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Plain latitude and longitude pair in degrees.
    /// </summary>
    public class CoordinateResponse
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }        
    }
}
