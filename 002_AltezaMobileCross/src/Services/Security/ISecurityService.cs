/*
 * Contract for authenticating a login, checking a view model's permissions and refreshing tokens.
 */
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Menu;
using Alteza.Mobile.Model.User;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Security
{
    public interface ISecurityService
    {
        Task<UserModel> Authenticate(LoginModel model);

        /// <summary>
        /// Both permission checks are generic over view models; one takes a country id, the other a
        /// menu list that is already loaded.
        /// </summary>
        bool HasPermissions<T>(T viewModel, SecurityModel security, int countryId) where T : ViewModelBase;
        bool HasPermissions<T>(T viewModel, SecurityModel security, ObservableCollection<MenuCountryModel> menuItems) where T : ViewModelBase;

        /// <summary>
        /// The token kind is the TokenType enum nested in SecurityService.
        /// </summary>
        Task<Authorization> RefreshToken(SecurityModel security, SecurityService.TokenType tokenType);
    }
}
