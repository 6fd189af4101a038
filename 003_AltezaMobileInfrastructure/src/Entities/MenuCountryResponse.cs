using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Wraps the menu entries that the service returns for a country.
    /// </summary>
    class MenuCountryResponse
    {
        public List<MenuItemCountryResponse> Menu { get; set; }
    }
}
