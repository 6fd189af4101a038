namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// One feature of a product, shaped the same as a country menu entry.
    /// </summary>
    class ProductFeatureOptionResponse
    {
        public bool Enable { get; set; }
        public string GroupKey { get; set; }
        public string Icon { get; set; }
        public string Key { get; set; }
        public string NavigateTo { get; set; }
        public string Title { get; set; }
    }
}
