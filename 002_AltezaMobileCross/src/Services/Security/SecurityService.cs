using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Providers.Phone;
using Alteza.Mobile.Cross.Services.Tracing;
using Alteza.Mobile.Cross.ViewModels;
using Alteza.Mobile.Infrastructure.Repositories.Security;
using Alteza.Mobile.Model.Analytics;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Map;
using Alteza.Mobile.Model.Menu;
using Alteza.Mobile.Model.User;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Security
{
    /// <summary>
    /// Handles sign-in, fetching and refreshing tokens, and view permission checks.
    /// </summary>
    public class SecurityService : ISecurityService
    {
        public enum TokenType
        {
            NuevaWeb,
            KeyCloak
        }
        private readonly ISecurityRepository securityRepository;
        private readonly ITraceService traceService;
        private readonly IPhoneService PhoneService;

        public SecurityService(ISecurityRepository repository, ITraceService traceService, IPhoneService PhoneService)
        {
            securityRepository = repository;
            this.traceService = traceService;
            this.PhoneService = PhoneService;
        }

        /// <summary>
        /// The KeyCloak token is fetched only when sign-in returns a non-zero CountryId. If
        /// fetching fails, the error is reported and an empty Authorization is stored, so sign-in
        /// still succeeds.
        /// </summary>
        public async Task<UserModel> Authenticate(LoginModel model)
        {
            UserModel user = await SignedIn(model);

            if (user.CountryId != 0)
            {
                try
                {
                    SecurityModel SecurityModel = user.Security;
                    Authorization TokenKeyCloak = await GetTokenKeyCloak(model);
                    SecurityModel.TokenKeyCloak = TokenKeyCloak;
                }
                catch (Exception ex)
                {
                    NotifyException(ex, model.UserName, "SecurityService.GetTokenKeyCloak");
                    user.Security.TokenKeyCloak = new Authorization() { };
                }
            }

            return user;
        }

        /// <summary>
        /// Tries up to count times, recursing after each failure. For example, count 3 makes at
        /// most three attempts and then throws. A count of 0 or less throws at once.
        /// </summary>
        private async Task<Authorization> RetryRefreshTokenKeyCloak(LoginModel model, int count)
        {
            if (count > 0)
            {
                count--;
                try
                {
                    return await GetTokenKeyCloak(model);
                }
                catch (Exception)
                {
                    return await RetryRefreshTokenKeyCloak(model, count);
                }
            }
            else
            {
                throw new Exception("Fallo General en obtención de keycloak");
            }
        }

        /// <summary>
        /// The countryId is ignored. Passing a null menu means the Alarm and Invoice views are
        /// always denied.
        /// </summary>
        public bool HasPermissions<T>(T viewModel, SecurityModel security, int countryId) where T : ViewModelBase
        {
            return this.HasPermissions(viewModel, security, null);
        }

        /// <summary>
        /// Checks are applied in order and the last matching type wins. Any view type not listed is
        /// denied.
        /// </summary>
        public bool HasPermissions<T>(T viewModel, SecurityModel security, ObservableCollection<MenuCountryModel> menuItems) where T : ViewModelBase
        {
            var result = false;

            if (viewModel is AlarmViewModel)
            {
                result = menuItems != null ? menuItems.Any(x => x.Key == "Alarms" && x.Enable) : false;
            }

            if (viewModel is SettingViewModel || viewModel is MapLocationViewModel || viewModel is VehicleViewModel)
            {
                result = true;
            }

            if (viewModel is InvoiceResumeViewModel)
            {
                result = menuItems != null ? menuItems.Any(x => x.Key == "Payments" && x.Enable) : false;
            }

            return result;
        }

        /// <summary>
        /// A NuevaWeb refresh lets its exceptions through. A KeyCloak refresh failure is reported
        /// and returns an empty Authorization.
        /// </summary>
        public async Task<Authorization> RefreshToken(SecurityModel security, TokenType tokenType)
        {
            Authorization authorization = null;
            switch (tokenType)
            {
                case TokenType.NuevaWeb:
                    authorization = await securityRepository.RefreshTokenNw(security);
                    break;
                case TokenType.KeyCloak:
                    authorization = new Authorization();
                    try
                    {
                        authorization = await securityRepository.RefreshTokenKeyCloak(security);
                    }
                    catch (Exception ex)
                    {
                        NotifyException(ex, security.UserName, "SecurityService.RefreshTokenKeyCloak");
                        authorization = new Authorization() { };
                    }
                    break;
            }
            return authorization;
        }
        private Task<Authorization> GetTokenKeyCloak(LoginModel model)
        {
            return securityRepository.GetTokenKeyCloak(model);
        }

        private Task<UserModel> SignedIn(LoginModel model)
        {
            return securityRepository.Authenticate(model);
        }

        private void NotifyException(Exception ex, string userName, string viewName)
        {
            traceService.SendException(ex, userName, viewName, PhoneService);
        }
    }
}
