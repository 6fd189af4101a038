using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Infrastructure.Exceptions;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Setting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.Setting
{
    public class SettingRepository : ISettingRepository
    {

        private readonly string apiCountryManager;

        public SettingRepository(ISettings settings)
        {
            apiCountryManager = HttpService.UrlServiceFormatter(settings.Services.CountryManager);
        }

        /// <summary>
        /// A new list is built on every access, so removing items from it never affects later
        /// menus.
        /// </summary>
        private static List<SettingModel> GetBasicItems
        {
            get
            {
                return new List<SettingModel>
                {
                    new SettingModel
                    {
                        // Order leaves a gap (6) so the country's contract entry can slot in.
                        Id = 1,
                        Icon = "configurations",
                        IconAction = "arrow_right",
                        Order = 1,
                        Text = "strConfiguration",
                    },
                    new SettingModel
                    {
                        Id = 2,
                        Icon = "ic_notifications_settings",
                        IconAction = "arrow_right",
                        Order = 2,
                        Text = "strNotificationConfiguration",
                    },
                    new SettingModel
                    {
                        Id = 7,
                        Icon = "contacts",
                        IconAction = "arrow_right",
                        Order = 3,
                        Text = "strUserContacts",
                    },
                    new SettingModel
                    {
                        Id = 3,
                        Icon = "contacts",
                        IconAction = "arrow_right",
                        Order = 4,
                        Text = "strContactUsLower",
                    },
                    new SettingModel
                    {
                        Id = 4,
                        Icon = "mail",
                        IconAction = "arrow_right",
                        Order = 5,
                        Text = "strFeedback",
                    },
                    new SettingModel
                    {
                        Id = 5,
                        Icon = "logout",
                        IconAction = "arrow_right",
                        Order = 10,
                        Text = "strSignOut",
                    }
                };
            }
        }

        public async Task<List<SettingModel>> GetMenuSetting(int countryId, SecurityModel securityModel)
        {
            try
            {
                return await MenuSettingBuild(countryId, securityModel);
            }
            catch (Exception ex)
            {
                // Only the message is kept; the original exception and stack trace are dropped.
                throw new InfrastructureException("Error get menu setting  => " + ex.Message);
            }
        }

        private static void AddContractOption(List<SettingModel> optionsMenu, MenuCountryResponse itemsCountry)
        {
            // Takes the first entry whose key contains "Contract", case-sensitive.
            var menuItem = itemsCountry.Menu.FirstOrDefault(s => s.Key.Contains("Contract"));

            if (menuItem != null)
            {
                optionsMenu.Add(new SettingModel
                {
                    Icon = menuItem.Icon,
                    IconAction = "arrow_right",
                    Id = 6,
                    Order = 6,
                    Text = "strContract",
                    Title = "strTitleContract",
                    Url = menuItem.NavigateTo
                });
            }
        }

        private async Task AddItemsMenu(int countryId, SecurityModel securityModel, List<SettingModel> optionsMenu)
        {
            var itemsCountry = await GetMenuItems(countryId, securityModel);

            if (itemsCountry != null && itemsCountry.Menu != null && itemsCountry.Menu.Any()) AddContractOption(optionsMenu, itemsCountry);

            // Without the accesoalarmas role (any case), notification settings (Id 2) are removed;
            // Remove with null is a no-op.
            if (!securityModel.Roles.Any(s => s.ToLower() == "accesoalarmas")) optionsMenu.Remove(optionsMenu.FirstOrDefault(x => x.Id == 2));
        }


        private Task<MenuCountryResponse> GetMenuItems(int countryId, SecurityModel security)
        {
            var response = new RestHttpResponse<MenuCountryResponse>();

            // Roles are joined with commas; the list is not URL-encoded.
            response = HttpService.Get<MenuCountryResponse>($"{apiCountryManager}/Menu/{countryId}/2?roles={string.Join(",", security.Roles)}").Result;

            if (response.IsException) throw response.Exception;

            return Task.FromResult(response.Data);
        }

        private async Task<List<SettingModel>> MenuSettingBuild(int countryId, SecurityModel securityModel)
        {
            var optionsMenu = GetBasicItems;

            await AddItemsMenu(countryId, securityModel, optionsMenu);

            // Sorting last puts the country-added contract item between the basic items.
            return optionsMenu.OrderBy(s => s.Order).ToList();
        }
    }
}
