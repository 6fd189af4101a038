using Alteza.Mobile.Cross.Cache;
using Alteza.Mobile.Cross.Providers.Translate;
using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Infrastructure.Repositories.SafetyRoute;
using Alteza.Mobile.Model.Base;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.SafetyRoute;
using Alteza.Mobile.Model.Vehicle;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.SafetyRoute
{
    public class SafetyRouteService : NotifyPropertyChange, ISafetyRouteService
    {
        private readonly ISafetyRouteRepository safetyRouteRepository;
        private readonly ISafetyRouteTipsRepository safetyRouteTipsRepository;
        private readonly ICacheService cacheService;
        private readonly ITranslateService translateService;

        public SafetyRouteService(
            ISafetyRouteRepository safetyRouteRepository,
            ISafetyRouteTipsRepository safetyRouteTipsRepository,
            ICacheService cacheService,
            ITranslateService translateService)
        {
            this.safetyRouteRepository = safetyRouteRepository;
            this.safetyRouteTipsRepository = safetyRouteTipsRepository;
            this.cacheService = cacheService;
            this.translateService = translateService;
        }

        public async Task<SafetyRouteAccessModel> GetAccess(UserModel security)
        {
            return await safetyRouteRepository.GetServiceAccess(security);
        }

        public async Task<SafetyRouteDto> CreateSafetyRoute(SafetyRouteModel safetyRouteModel, UserModel security)
        {
            return await safetyRouteRepository.CreateRouteV2(safetyRouteModel, security);
        }

        public async Task<List<SafetyRouteModel>> GetActiveSafetyRoutes(UserModel security, string physicalId, string driverId, string clientId)
        {
            return await safetyRouteRepository.GetActiveRoutes(security, physicalId, driverId, false, clientId);
        }

        public async Task<List<SafetyRouteModel>> GetLastSafetyRoutes(UserModel security, string physicalId)
        {
            return await safetyRouteRepository.GetActiveRoutes(security, physicalId, "", true, "");
        }

        public async Task DeactiveRoute(UserModel security, int Id)
        {
            await safetyRouteRepository.DeActivateRoute(security, Id);
        }

        public async Task DeactiveRoute(UserModel security, string serviceCode)
        {
            await safetyRouteRepository.DeActivateRoute(security, serviceCode);
        }

        /// <summary>
        /// Blocks on the repository call through .Result, so this method finishes its work
        /// synchronously and the returned task is always already complete. Every vehicle leaves
        /// with a non-null SafetyRoute, either a matching active route or an empty one built from
        /// its own ServiceCode.
        /// </summary>
        public Task EnrichVehicles(UserModel security, in ObservableCollection<EventModel> vehicles, int clientId)
        {
            try
            {
                // An empty physical id and driver id with false asks for the client's active
                // routes across all vehicles, so a single call covers the whole list.
                var activeRoutes = safetyRouteRepository.GetActiveRoutes(security, "", "", false, clientId.ToString()).Result;

                foreach (EventModel item in vehicles)
                {
                    // Matching ignores case. A null activeRoutes leaves every vehicle with an
                    // empty route, the same as no match.
                    SafetyRouteModel eventMatchingSr = activeRoutes?.FirstOrDefault(route => route.PhysicalId.Equals((item.ServiceCode), StringComparison.OrdinalIgnoreCase));

                    if (eventMatchingSr != null)
                    {
                        item.SafetyRoute = eventMatchingSr;
                    }
                    else
                    {
                        item.SafetyRoute = new SafetyRouteModel(item.ServiceCode);
                    }
                }
            }
            catch (Exception)
            {
                foreach (EventModel item in vehicles)
                {
                    item.SafetyRoute = new SafetyRouteModel(item.ServiceCode);
                }
            }

            return Task.CompletedTask;
        }

        public async Task<ObservableCollection<SafeyRouteNotificationsModel>> GetNotificationSettings(UserModel security)
        {
            List<SafeyRouteNotificationsModel> notifications = await safetyRouteRepository.GetNotificationSettings(security);
            string language = translateService.TwoLetterISOLanguageName;

            // Only English swaps in the English texts. Every other language keeps the Title and
            // Description the repository returned.
            foreach (var notification in notifications)
            {
                if (language == "en")
                {
                    notification.Title = notification.TitleEnglish;
                    notification.Description = notification.DescriptionEnglish;
                }
            }

            // Entries whose NotifyConfiguration is not Visible are dropped after translation, so
            // the caller only receives settings it can show.
            return new ObservableCollection<SafeyRouteNotificationsModel>(notifications.FindAll(notification => notification.NotifyConfiguration.Visible));
        }

        /// <summary>
        /// Returns true when the onboarding for this feature should not be shown again. A cache hit
        /// alone counts as true, since the stored value is never read.
        /// </summary>
        public async Task<bool> GetSafetyRouteOnboarding(UserModel user, string feature)
        {
            try
            {
                bool noShowAgain = false;
                if (cacheService.Exists(feature))
                {
                    noShowAgain = cacheService.Exists(feature);
                }
                else
                {
                    noShowAgain = await safetyRouteTipsRepository.GetOnboarding(user, feature);
                }

                return noShowAgain;
            }
            catch (Exception)
            {
                // When the repository call fails, the local cache is the only source left, so the
                // answer falls back to false unless a cache entry exists.
                return cacheService.Exists(feature);
            }
        }

        public void SaveSafetyRouteOnboarding(UserModel user, string feature)
        {
            SafetyRouteOnboardingEntity safetyRouteOnBoardingModel = new SafetyRouteOnboardingEntity
            {
                Channel = "APP",
                ExpireDate = DateTime.Now.AddYears(1),
                NoShowAgain = true
            };

            try
            {
                // The save task is not awaited, so exceptions it raises later never reach this
                // catch; only synchronous throws do.
                safetyRouteTipsRepository.SaveOnboarding(user, feature, safetyRouteOnBoardingModel).ConfigureAwait(false);
            }
            catch (Exception)
            {
                // Handling the exception silently
            }
            finally
            {
                // This runs even if the save throws, so the local cache still hides the onboarding
                // for 365 days.
                cacheService.AddItem(feature, true, TimeSpan.FromDays(365));
            }
        }

        /// <summary>
        /// The explicit interface member forwards to the public method so both paths share one
        /// implementation.
        /// </summary>
        Task ISafetyRouteService.EnrichVehicles(UserModel security, in ObservableCollection<EventModel> vehicles, int clientId)
        {
            return EnrichVehicles(security, in vehicles, clientId);
        }
    }
}
