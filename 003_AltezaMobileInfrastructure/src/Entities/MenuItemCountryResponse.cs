namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// One menu entry; Enable tells whether it is offered, and NavigateTo names its target.
    /// </summary>
    class MenuItemCountryResponse
    {
        public bool Enable { get; set; }
        public string GroupKey { get; set; }
        public string Icon { get; set; }
        public string Key { get; set; }
        public string NavigateTo { get; set; }
        public string Title { get; set; }
    }
}
