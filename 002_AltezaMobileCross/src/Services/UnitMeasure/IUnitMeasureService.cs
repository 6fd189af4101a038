using Alteza.Mobile.Model.Preference;
using System.Collections.Generic;

namespace Alteza.Mobile.Cross.Services.UnitMeasure
{
    /// <summary>
    /// Contract for the unit-of-measure options offered in preferences.
    /// </summary>
    public interface IUnitMeasureService
    {
        /// <summary>
        /// Synchronous, unlike the other services.
        /// </summary>
        List<UnitMeasureModel> GetAll();
    }    
}
