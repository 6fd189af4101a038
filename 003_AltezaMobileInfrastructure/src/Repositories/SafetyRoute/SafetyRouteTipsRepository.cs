/*
 * Reads and saves a per-user "do not show again" onboarding flag in an OData-style table endpoint.
 * Each entity is addressed by the user name as PartitionKey and the feature as RowKey, with the
 * configured key string appended right after that address. Both methods block on HttpService and
 * rethrow the response exception.
 */
namespace Alteza.Mobile.Infrastructure.Repositories.SafetyRoute
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Alteza.Mobile.Infrastructure.Entities;
    using Alteza.Mobile.Model.Configuration;
    using Alteza.Mobile.Model.Login;

    public class SafetyRouteTipsRepository : ISafetyRouteTipsRepository
    {
        private readonly string urlSafetyRouteStorage;
        private readonly string keySafetyRouteStorage;

        public SafetyRouteTipsRepository(ISettings settings)
        {
            this.urlSafetyRouteStorage = HttpService.UrlServiceFormatter(settings.Services.SafetyRouteStorage);
            this.keySafetyRouteStorage = settings.Services.SafetyRouteStorageKey;
        }

        public Task<bool> GetOnboarding(UserModel user, string feature)
        {
            var headers = new Dictionary<string, string>();
            var timeout = TimeSpan.FromSeconds(10);
            var url = $"{this.urlSafetyRouteStorage}/RegisterTourAccess(PartitionKey='{user.Security.UserName}',RowKey='{feature}'){this.keySafetyRouteStorage}";
            // This asks for plain JSON without OData metadata, so the body maps directly onto
            // SafetyRouteOnboardingEntity.
            headers.Add("Accept", "application/json;odata=nometadata");
            var data = HttpService.Get<SafetyRouteOnboardingEntity>(url, headers, timeout).Result;
            if (data.IsException)
            {
                throw data.Exception;
            }

            return Task.FromResult(data.Data.NoShowAgain);
        }

        public Task SaveOnboarding(UserModel user, string feature, SafetyRouteOnboardingEntity data)
        {
            var timeout = TimeSpan.FromSeconds(10);
            var url = $"{this.urlSafetyRouteStorage}/RegisterTourAccess(PartitionKey='{user.Security.UserName}',RowKey='{feature}'){this.keySafetyRouteStorage}";
            // The save writes the whole entity to the same address that GetOnboarding reads,
            // sending no extra headers.
            var response = HttpService.Put(url, data, timeout).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            return Task.CompletedTask;
        }
    }
}
