using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Model.Menu;
using System.Collections.ObjectModel;
using System.Linq;

namespace Alteza.Mobile.Infrastructure.Mappers
{
    /// <summary>
    /// Class MenuCountry.
    /// </summary>
    internal static class MapperMenuCountry
    {
        /// <summary>
        /// Maps to entity.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>ObservableCollection&lt;MenuCountryModel&gt;.</returns>
        public static ObservableCollection<MenuCountryModel> MapToEntity(this MenuCountryResponse model)
        {
            // A new collection is built on every call, so the caller's bindings must be pointed at
            // the returned instance.
            ObservableCollection<MenuCountryModel> list = new ObservableCollection<MenuCountryModel>();
            // A null model gives an empty collection; a non-null model with a null Menu throws at
            // Any.
            if (model != null && model.Menu.Any())

            {
                foreach (MenuItemCountryResponse response in model.Menu)
                {
                    list.Add(MapToEntity(response));
                }
            }
            return list;
        }

        /// <summary>
        /// Maps to entity.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>MenuCountryModel.</returns>
        public static MenuCountryModel MapToEntity(MenuItemCountryResponse model)
        {
            return new MenuCountryModel
            {
                Key = model.Key,
                Title = model.Title,
                GroupKey = model.GroupKey,
                Icon = model.Icon,
                NavigateTo = model.NavigateTo,
                Enable = model.Enable
            };
        }
    }
}
