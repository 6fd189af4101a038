using Microsoft.AppCenter;
using Plugin.DeviceInfo;
using Plugin.Multilingual;
using Alteza.Mobile.Cross.Cache;
using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Resources;
using Alteza.Mobile.Cross.Services.BoundedContext;
using Alteza.Mobile.Cross.Services.Contact;
using Alteza.Mobile.Cross.Services.Menu;
using Alteza.Mobile.Cross.Services.Notification;
using Alteza.Mobile.Cross.Services.Vehicle;
using Alteza.Mobile.Cross.Services.Alarm;
using Xamarin.Essentials;
using Alteza.Mobile.Cross.Services.SafetyRoute;
using Alteza.Mobile.Cross.Services.Security;
using Alteza.Mobile.Cross.Validations;
using Alteza.Mobile.Cross.ViewModels.Base;
using Alteza.Mobile.Infrastructure.Exceptions;
using Alteza.Mobile.Model.Contact;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.SafetyRoute;
using Alteza.Mobile.Model.User;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.ViewModels
{
    /// <summary>
    /// View model for sign-in. It also handles logout and token refresh requests that arrive as
    /// navigation data, and opens support contact for forgotten passwords.
    /// </summary>
    public class LoginViewModel : ViewModelBase
    {
        private readonly ICacheService cacheService;
        private readonly IContactService contactService;
        private readonly IPushNotificationService pushNotificationService;
        private readonly IRealTimeService realTimeService;
        private readonly IRealTimeAlarmService realTimeAlarmService;
        private readonly ISecurityService securityService;
        private readonly ISafetyRouteService safetyRouteService;
        private readonly IUserService userService;
        private ContactModel contact;
        private bool isHoldSession;
        private bool isPassword;
        private LoginModel login;
        private bool showPassword;

        public ContactModel Contact
        {
            get { return contact; }
            set { SetPropertyValue(ref contact, value); }
        }
        public bool IsHoldSession
        {
            get { return isHoldSession; }
            set { SetPropertyValue(ref isHoldSession, value); }
        }
        public bool IsPassword
        {
            get { return isPassword; }
            set { SetPropertyValue(ref isPassword, value); }
        }
        public LoginModel Login
        {
            get { return login; }
            set { SetPropertyValue(ref login, value); }
        }
        public bool ShowPassword
        {
            get { return showPassword; }
            set { SetPropertyValue(ref showPassword, value); }
        }

        public ICommand ForgotPasswordCommand
        {
            get { return new RelayCommandAsync(ForgotPasswordCmd); }
        }

        public ICommand GoToContactCommand
        {
            get { return new RelayCommandAsync(GoToContact); }
        }

        public ICommand LoginCommand
        {
            get { return new RelayCommandAsync(LoginCmd); }
        }

        public ICommand ShowPasswordCommand
        {
            get { return new RelayCommand(ShowPasswordCmd); }
        }

        public LoginViewModel(ISecurityService securityService,
            IRealTimeService realTimeService,
            IRealTimeAlarmService realTimeAlarmService,
            ICacheService cacheService,
            IPushNotificationService pushNotificationService,
            IContactService contactService,
            IUserService userService,
            ISafetyRouteService safetyRouteService)
        {
            this.securityService = securityService;
            this.realTimeService = realTimeService;
            this.realTimeAlarmService = realTimeAlarmService;
            this.cacheService = cacheService;
            this.pushNotificationService = pushNotificationService;
            this.contactService = contactService;
            this.userService = userService;
            this.safetyRouteService = safetyRouteService;
            // Runs in the constructor so the bound LoginModel exists before the view binds. The
            // password starts hidden and "keep session" starts on.
            InitialLoad();
        }

        public override async Task Initialize(object navigationData)
        {
            if (navigationData != null)
            {
                // The enum is matched by type name only, so an enum with the same name from
                // another namespace would also pass to the cast and could throw.
                if (navigationData.GetType().Name == typeof(ActionType).Name)
                {
                    switch ((ActionType)navigationData)
                    {
                        case ActionType.LogOut:
                            await LogOut();
                            break;
                        case ActionType.RefreshToken:
                            await RefreshToken(User.Security);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Menu failures are reported but not rethrown, so login continues with whatever menu items
        /// SharedData already holds.
        /// </summary>
        public async Task LoadMenuItems(int countryId, List<string> roles)
        {
            try
            {
                var menuItems = Startup.Resolve<IMenuCountryService>();
                SharedData.MenuItems = await menuItems.GetMenuItems(countryId, roles);

                await SharedData.SaveProperties();
            }
            catch (Exception ex)
            {
                SendException(ex, false);
            }
        }

        /// <summary>
        /// Both tokens are refreshed from the same securityModel before anything is saved. A
        /// SecurityException from either one logs the user out.
        /// </summary>
        public async Task RefreshToken(SecurityModel securityModel)
        {
            if (NetworkService.IsNetworkAvailable)
            {
                try
                {
                    User.Security.TokenNw = await securityService.RefreshToken(securityModel,
                        SecurityService.TokenType.NuevaWeb);
                    User.Security.TokenKeyCloak = await securityService.RefreshToken(securityModel,
                        SecurityService.TokenType.KeyCloak);
                    // The JWT used for later calls is the NuevaWeb token. The KeyCloak token is
                    // stored separately.
                    User.Security.TokenJwt = User.Security.TokenNw.Token;
                    User.Security.DateIn = DateTime.UtcNow;
                    await SharedData.SaveProperties();

                    // Fire-and-forget: the product access check runs in the background and is not
                    // awaited.
                    ValidateProductsAccess().ConfigureAwait(false);

                    RegisterSession(User.Security.UserName);
                    EnablePushNotification(true);
                }
                catch (SecurityException ex)
                {
                    SendException(ex, nameof(AppResources.strSecurity), ExceptionCode.ERROR_REFRESH_TOKEN);
                    await LogOut();
                }
            }
            else
            {
                ToastService.ShortAlert(TranslateService.Get("strOffline"));
            }
        }

        /// <summary>
        /// Runs on the main thread and is not awaited. The tag is the lower-cased user name plus
        /// "_" and the two-letter language, for example "jdoe_es", so pushes can target the user by
        /// language.
        /// </summary>
        private void EnablePushNotification(bool register)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    if (register)
                    {
                        var tags = new[] { User.Security.UserName.ToLower() + "_" + TranslateService.TwoLetterISOLanguageName };
                        await pushNotificationService.RegisterAsync(tags);
                    }
                    else
                    {
                        await pushNotificationService.UnregisterAsync();
                    }
                }
                catch (Exception ex)
                {
                    SendException(ex, false);
                }
            });
        }

        private void RegisterSession(string username)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await userService.SaveSessionUser(username);
                }
                catch (Exception ex)
                {
                    SendException(ex, false);
                }
            });
        }

        /// <summary>
        /// async void: an exception thrown by the service call is reported here and not
        /// rethrown.
        /// </summary>
        private async void DeleteSession()
        {
            try
            {
                await userService.DeleteSessionUser(CrossDeviceInfo.Current.Id);
            }
            catch (Exception ex)
            {
                SendException(ex, false);
            }
        }

        /// <summary>
        /// Connecting only opens the real-time service. Disconnecting also closes the alarm
        /// channel.
        /// </summary>
        private void EnableRealTime(bool register)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    if (register)
                    {
                        await realTimeService.Connect();
                    }
                    else
                    {
                        await realTimeService.Disconnect();
                        await realTimeAlarmService.Disconnect();
                    }
                }
                catch (Exception ex)
                {
                    SendException(ex, false);
                }
            });
        }

        /// <summary>
        /// Uses contact id 1. It prefers the "ChatBot" entry opened in WhatsApp and otherwise sends
        /// e-mail to the "Email" entry. If neither entry exists, the null Value access throws and
        /// is reported.
        /// </summary>
        private async Task ForgotPasswordCmd()
        {
            try
            {
                Contact = await contactService.GetContactAsync(1);
                var chatbot = Contact.ContactDetail.ContactInformationModels.FirstOrDefault(x => x.Type.Equals("ChatBot"));

                if (chatbot != null)
                {
                    PhoneService.OpenUri("https://api.whatsapp.com/send?phone=" + chatbot.Value + "&text=" + chatbot.Name);
                }
                else
                {
                    PhoneService.SendEmail(AppResources.strEmailContact, "", false,
                    Contact.ContactDetail.ContactInformationModels.FirstOrDefault(x => x.Type.Equals("Email")).Value);
                }
            }
            catch (Exception ex)
            {
                SendException(ex, true);
            }
        }

        private async Task GoToContact()
        {
            try
            {
                await ShowProgressDialog();
                Contact = await contactService.GetContactAsync(1);
                // Same as forgot-password, but it looks for the "ChatBotContact" entry instead of
                // "ChatBot".
                var chatbotContact = Contact.ContactDetail.ContactInformationModels.FirstOrDefault(x => x.Type.Equals("ChatBotContact"));

                if (chatbotContact != null)
                {
                    PhoneService.OpenUri("https://api.whatsapp.com/send?phone=" + chatbotContact.Value + "&text=" + chatbotContact.Name);
                }
                else
                {
                    PhoneService.SendEmail(AppResources.strEmailContact, "", false,
                    Contact.ContactDetail.ContactInformationModels.FirstOrDefault(x => x.Type.Equals("Email")).Value);
                }
            }
            catch (Exception ex)
            {
                SendException(ex, true);
            }
            finally
            {
                HideProgressDialog();
            }
        }

        private void InitialLoad()
        {
            IsPassword = true;
            IsHoldSession = true;
            Login = new LoginModel();
        }

        private async Task LoginCmd()
        {
            try
            {
                // Stored properties and the cache are cleared before validation, so even a failed
                // or offline attempt leaves no earlier user data.
                await SharedData.ClearAllProperties();
                cacheService.EmptyAll();

                AnalyticsSendEvent(Trace.UserEvent, "Login");
                await ShowProgressDialog(nameof(AppResources.strProLoginUser));

                if (Validations.Validations.IsValid(Login))
                {
                    if (NetworkService.IsNetworkAvailable)
                    {
                        User = await securityService.Authenticate(Login);

                        // A default CountryId counts as a failed login, just like a null user.
                        if (User != null && User.CountryId != default)
                        {
                            await LoadMenuItems(User.CountryId, User.Security.Roles);
                            await SharedData.SaveProperties();

                            // Session registration, push and the access check run without being
                            // awaited, so navigation to home does not wait for them.
                            AppCenter.SetUserId(User.Security.UserName);

                            RegisterSession(User.Security.UserName);
                            EnablePushNotification(true);

                            ValidateProductsAccess().ConfigureAwait(false);

                            await NavigationService.NavigateToHome();
                        }
                        else
                        {
                            DialogService.ShowDialog(TranslateService.Get("strLoginIncorrect"));
                        }
                    }
                    else
                    {
                        ToastService.ShortAlert(TranslateService.Get("strOffline"));
                    }
                }
                else
                {
                    DialogService.ShowDialog(TranslateService.Get("strLoginFields"));
                }
            }
            catch (Exception ex)
            {
                SendException(ex, ExceptionCode.ERROR_LOGIN, true);
            }
            finally
            {
                HideProgressDialog();
            }
        }

        /// <summary>
        /// Logout does nothing while offline, so local data and the push registration stay until a
        /// connection is available.
        /// </summary>
        private async Task LogOut()
        {
            if (NetworkService.IsNetworkAvailable)
            {
                try
                {
                    AnalyticsSendEvent(Trace.UserEvent, nameof(ActionType.LogOut));
                    cacheService.EmptyAll();

                    await NavigationService.ClearNavigation();
                    await SharedData.ClearAllProperties();
                    // Navigation and shared data are cleared before unregistering push and real
                    // time. Those two calls are only queued on the main thread, so they run later.
                    HomeViewModel.Types.Clear();

                    EnablePushNotification(false);
                    EnableRealTime(false);

                    DeleteSession();
                }
                catch (Exception ex)
                {
                    ToastService.ShortAlert(ex.Message);
                    SendException(ex, true);
                }
            }
            else
            {
                ToastService.ShortAlert(TranslateService.Get("strOffline"));
            }
        }

        /// <summary>
        /// Both flags are flipped together, so ShowPassword is always the opposite of IsPassword,
        /// given they start opposite.
        /// </summary>
        private void ShowPasswordCmd()
        {
            ShowPassword = !ShowPassword;
            IsPassword = !IsPassword;
        }

        private async Task ValidateProductsAccess()
        {
            if (NetworkService.IsNetworkAvailable)
            {
                try
                {
                    await GetSafetyRoutePermission();
                }
                catch (Exception ex)
                {
                    SendException(ex, ExceptionCode.ERROR_PRODUCT_PERMISSIONS, true);
                }
            }
        }

        /// <summary>
        /// On failure, access is stored as denied with an empty version, then one more attempt is
        /// started without being awaited. The default retry of 1 means at most two calls. The save
        /// in finally runs after each attempt.
        /// </summary>
        private async Task GetSafetyRoutePermission(int retry = 1)
        {
            try
            {
                SharedData.SafetyRouteAccess = await safetyRouteService.GetAccess(User);
            }
            catch (Exception ex)
            {
                SendException(ex, ExceptionCode.ERROR_SAFETYROUTE_ACCES, true);
                SharedData.SafetyRouteAccess = new SafetyRouteAccessModel
                {
                    ProductVersion = string.Empty,
                    UserAccess = false
                };

                if (retry > 0)
                {
                    retry--;
                    GetSafetyRoutePermission(retry).ConfigureAwait(false);
                }
            }
            finally
            {
                await SharedData.SaveProperties();
            }
        }

        public enum ActionType : byte
        {
            LogOut,
            RefreshToken
        }
    }
}
