/*
 * Contract fetching product features for a country id, a channel id and a roles string.
 */
using Alteza.Mobile.Model.Feature;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Feature
{
    public interface IFeatureService
    {
		Task<ProductFeatureModel> GetFeaturesProducts(int idCountry, int idChannel, string roles);
    }
}
