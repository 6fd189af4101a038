using System.Threading.Tasks;
using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Infrastructure.Mappers;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Model.Feature;

namespace Alteza.Mobile.Infrastructure.Repositories.Features
{
    /// <summary>
    /// Loads the product features enabled for a country, channel and role list.
    /// </summary>
    public class FeatureRepository : IFeatureRepository
    {
        private readonly string urlApp;

        public FeatureRepository(ISettings settings)
        {
            urlApp = HttpService.UrlServiceFormatter(settings.Services.CountryManager);
        }

        public Task<ProductFeatureModel> GetFeaturesProducts(int countryId, int channelId, string roles)
        {
            var response = new RestHttpResponse<ProductFeatureListResponse>();

            // Roles go into the query string exactly as passed.
            var url = $"{urlApp}/Feature/{countryId}/{channelId}?roles={roles}";

            try
            {
                // Any failure of the call is swallowed and the mapper receives null data, so
                // callers never see an exception from the request itself.
                response = HttpService.Get<ProductFeatureListResponse>(url).Result;
            }
            catch
            {
                response.Data = null;
            }

            return Task.FromResult(MapperProductFeature.MapToEntity(response.Data));
        }
    }
}
