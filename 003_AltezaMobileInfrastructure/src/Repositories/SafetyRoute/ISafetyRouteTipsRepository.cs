using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Model.Login;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.SafetyRoute
{
    public interface ISafetyRouteTipsRepository
    {
        /// <summary>
        /// Returns a bool flag for the given feature's onboarding.
        /// </summary>
        Task<bool> GetOnboarding(UserModel user, string feature);
        Task SaveOnboarding(UserModel user, string feature, SafetyRouteOnboardingEntity data);
    }
}
