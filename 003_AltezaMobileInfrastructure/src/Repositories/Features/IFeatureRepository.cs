using Alteza.Mobile.Model.Feature;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.Features
{
    /// <summary>
    /// Interface for the feature repository
    /// </summary>
    public interface IFeatureRepository
    {
        /// <summary>
        /// Gets the features for the products
        /// </summary>
        /// <param name="countryId">Country</param>
        /// <param name="channelId">Channel</param>
        /// <param name="roles">Roles separated by comma</param>
        /// <returns>Features of the products</returns>
        Task<ProductFeatureModel> GetFeaturesProducts(int countryId, int channelId, string roles);
    }
}
