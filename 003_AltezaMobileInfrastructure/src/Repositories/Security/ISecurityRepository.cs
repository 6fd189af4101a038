using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.User;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.Security
{
    /// <summary>
    /// Login and token operations. Two token paths are offered, KeyCloak and Nw, each with its own
    /// refresh call.
    /// </summary>
    public interface ISecurityRepository
    {
        Task<UserModel> Authenticate(LoginModel loginModel);

        Task<Authorization> GetTokenKeyCloak(LoginModel model);

        /// <summary>
        /// Refreshing works from an existing SecurityModel, so a prior login is required.
        /// </summary>
        Task<Authorization> RefreshTokenKeyCloak(SecurityModel model);
        Task<Authorization> RefreshTokenNw(SecurityModel security);
    }
}
