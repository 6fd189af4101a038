using System.Collections.Generic;
using System.Threading.Tasks;
using Alteza.Mobile.Model.Preference;

namespace Alteza.Mobile.Infrastructure.Repositories.UnitMeasure
{
    public interface IUnitMeasureRepository
    {
        /// <summary>
        /// Returns every unit of measure, with no filter.
        /// </summary>
        Task<List<UnitMeasureModel>> GetAll();
    }
}
