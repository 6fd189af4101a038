namespace Alteza.Mobile.Model.Map
{
    /// <summary>
    /// Latitude and longitude in degrees.
    /// </summary>
    public class Coordinate
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
