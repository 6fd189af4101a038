using System;

namespace Alteza.Mobile.Model.Vehicle
{
    /// <summary>
    /// Fuel level read at a date.
    /// </summary>
    public class FuelLevelModel
    {
        public double Level { get; set; }
        public DateTime Date { get; set; }
    }
}
