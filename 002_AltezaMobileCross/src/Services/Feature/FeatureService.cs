using Alteza.Mobile.Infrastructure.Repositories.Features;
using Alteza.Mobile.Model.Feature;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Feature
{
    public class FeatureService : IFeatureService
    {
        private readonly IFeatureRepository featureRepository;

        public FeatureService(IFeatureRepository featureRepository)
        {
            this.featureRepository = featureRepository;
        }

        public Task<ProductFeatureModel> GetFeaturesProducts(int countryId, int channelId, string roles)
        {
            try
            {
                // Only exceptions thrown while starting the call become an empty model. A task
                // that faults later still reaches the caller.
                return featureRepository.GetFeaturesProducts(countryId, channelId, roles);
            }
            catch
            {
                return Task.FromResult(new ProductFeatureModel());
            }
        }
    }
}
