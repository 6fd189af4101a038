using System.Collections.Generic;
using System.Threading.Tasks;

using Alteza.Mobile.Model.Preference;
using Alteza.Mobile.Infrastructure.Builder;

namespace Alteza.Mobile.Infrastructure.Repositories.UnitMeasure
{
    /// <summary>
    /// The units come from a fixed builder, not from a service, so GetAll needs no network access
    /// and does not fail offline.
    /// </summary>
    public class UnitMeasureRepository : IUnitMeasureRepository
    {
        public UnitMeasureRepository() { }

        public Task<List<UnitMeasureModel>> GetAll()
        {
            return Task.FromResult(UnitMeasureBuilder.UnitMeasureBuild());
        }
    }
}
