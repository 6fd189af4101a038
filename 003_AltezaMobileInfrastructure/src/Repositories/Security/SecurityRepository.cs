/*
 * Gets credentials from two sources: the security service login, which returns a JWT and the user
 * profile, and KeyCloak's password and refresh-token grants. Authenticate builds the UserModel and
 * stores the login password as the TokenNw refresh token. RefreshTokenNw later sends that stored
 * value back to the same login endpoint to get a new token and update the roles. All calls block
 * on HttpService and rethrow the response exception.
 */
namespace Alteza.Mobile.Infrastructure.Repositories.Security
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Alteza.Mobile.Infrastructure.Entities;
    using Alteza.Mobile.Infrastructure.Exceptions;
    using Alteza.Mobile.Model.Configuration;
    using Alteza.Mobile.Model.Login;
    using Alteza.Mobile.Model.User;
    public class SecurityRepository : ISecurityRepository
    {
        private readonly string urlKeyCloak;
        private readonly string urlSecurity;

        public SecurityRepository(ISettings settings)
        {
            this.urlSecurity = HttpService.UrlServiceFormatter(settings.Services.Security);
            this.urlKeyCloak = HttpService.UrlServiceFormatter(settings.Services.KeyCloak);
        }

        /// <summary>
        /// When the login response has no body, MapRequestToModel returns null, so the caller gets
        /// a null UserModel instead of an exception.
        /// </summary>
        public Task<UserModel> Authenticate(LoginModel loginModel)
        {
            var request = MapModelToRequest(loginModel);
            var response = HttpService.Post<LoginResponse>(this.urlSecurity + "/v1/Login/authenticate", request).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            return Task.FromResult(MapRequestToModel(response.Data, loginModel));
        }

        public Task<Authorization> GetTokenKeyCloak(LoginModel model)
        {
            var timeout = TimeSpan.FromSeconds(2);
            // The body is form-encoded. The password and user name are escaped so that characters
            // such as & or = cannot split the fields.
            var fields = "client_id=YOUR_CLIENT_ID&grant_type=password&password=" + Uri.EscapeDataString(model.Password) + "&username=" + Uri.EscapeDataString(model.UserName);
            var response = HttpService.PostRequestCustom<KeyCloakResponse>(this.urlKeyCloak, fields, timeout).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            return Task.FromResult(MapKeyCloakToModel(response.Data));
        }

        /// <summary>
        /// A missing TokenKeyCloak is reported as an expired token. An empty refresh response
        /// throws a separate SecurityException.
        /// </summary>
        public Task<Authorization> RefreshTokenKeyCloak(SecurityModel model)
        {
            if (model.TokenKeyCloak != null)
            {
                var timeout = TimeSpan.FromSeconds(2);
                var fields = "client_id=YOUR_CLIENT_ID&grant_type=refresh_token&refresh_token=" + model.TokenKeyCloak.RefreshToken;
                var response = HttpService.PostRequestCustom<KeyCloakResponse>(this.urlKeyCloak, fields, timeout).Result;
                if (response.IsException)
                {
                    throw response.Exception;
                }

                if (response.Data == null)
                {
                    throw new SecurityException("Fail refresh token keycloak");
                }

                return Task.FromResult(MapKeyCloakToModel(response.Data));
            }

            throw new SecurityException(SecurityException.ReasonType.ExpireToken, "Token expired");
        }

        /// <summary>
        /// TokenNw.RefreshToken holds the login password set by MapTokenNw, so the refresh repeats
        /// the original login.
        /// </summary>
        public Task<Authorization> RefreshTokenNw(SecurityModel security)
        {
            var model = new LoginModel
            {
                Password = security.TokenNw.RefreshToken,
                UserName = security.UserName,
            };

            var request = MapModelToRequest(model);
            var response = HttpService.Post<LoginResponse>(this.urlSecurity + "/v1/Login/authenticate", request).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            if (response.Data == null)
            {
                throw new Exception("Fail refresh token nw");
            }

            // A token that contains "UserNotExist" is turned into a UserNotExist
            // SecurityException.
            if (response.Data.Token.Contains("UserNotExist"))
            {
                throw new SecurityException(SecurityException.ReasonType.UserNotExist, string.Empty);
            }

            // The caller's SecurityModel is updated in place before the new token is returned.
            RefreshRoles(response.Data, security);
            return Task.FromResult(MapTokenNw(response.Data, model));
        }

        private static LoginRequest MapModelToRequest(LoginModel loginModel)
        {
            return new LoginRequest()
            {
                UserName = loginModel.UserName,
                Password = loginModel.Password,
                CallUrl = string.Empty,
                NoSchedules = true,
                PasswordHash = string.Empty,
                Salt = string.Empty,
            };
        }

        private Authorization MapKeyCloakToModel(KeyCloakResponse data)
        {
            if (data == null)
            {
                return null;
            }

            return new Authorization()
            {
                ExpiresIn = data.ExpiresIn,
                RefreshExpiresIn = data.RefreshExpiresIn,
                RefreshToken = data.RefreshToken,
                Token = data.Token,
            };
        }

        private UserModel MapRequestToModel(LoginResponse data, LoginModel loginModel)
        {
            if (data == null)
            {
                return null;
            }

            return new UserModel
            {
                CountryId = data.User.CountryId,
                CustomerId = data.User.CustomerId,
                Preferences = new PreferencesModel
                {
                    TimeZone = new Model.Preference.TimeZoneModel
                    {
                        Zone = data.User.TimeZone,
                        HoursDifference = data.User.DifferenceHours,
                    },
                    UnitMeasure = new Model.Preference.UnitMeasureModel
                    {
                        ValueText = data.User.UnitMeasure,
                    },
                },
                BusinessName = data.User.SocialReason,
                Security = new SecurityModel
                {
                    DateIn = DateTime.UtcNow,
                    Roles = data.User.Roles,
                    TokenJwt = data.Token,
                    TokenNw = this.MapTokenNw(data, loginModel),
                    UserName = loginModel.UserName,
                },
            };
        }

        /// <summary>
        /// ExpiresIn is always 60 seconds, whatever the server returns, and RefreshToken keeps the
        /// password used for this login.
        /// </summary>
        private Authorization MapTokenNw(LoginResponse data, LoginModel loginModel) => new Authorization()
        {
            Token = data.Token,
            ExpiresIn = (int)TimeSpan.FromMinutes(1).TotalSeconds,
            RefreshToken = loginModel.Password,
        };

        /// <summary>
        /// Roles differ if the counts differ or if any current role is missing from the new list,
        /// compared without case. For example, current ["Admin","Driver"] and new
        /// ["admin","driver"] leave IsChangeRoles false and keep the roles. Current ["Admin"] and
        /// new ["Viewer"] set it to true and replace them.
        /// </summary>
        private void RefreshRoles(LoginResponse data, SecurityModel security)
        {
            security.IsChangeRoles = security.Roles.Count != data.User.Roles.Count;
            if (security.IsChangeRoles)
            {
                security.Roles = data.User.Roles;
                return;
            }

            foreach (var itemRole in security.Roles)
            {
                security.IsChangeRoles = !data.User.Roles.Any(
                    r => r.ToLower() == itemRole.ToLower());
                if (security.IsChangeRoles)
                {
                    security.Roles = data.User.Roles;
                    return;
                }
            }
        }
    }
}
