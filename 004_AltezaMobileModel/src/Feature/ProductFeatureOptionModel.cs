namespace Alteza.Mobile.Model.Feature
{
    /// <summary>
    /// Feature entry with the same shape as a menu entry.
    /// </summary>
    public class ProductFeatureOptionModel
    {
        public string Key { get; set; }

        public string Title { get; set; }

        public string NavigateTo { get; set; }

        public string Icon { get; set; }

        public string GroupKey { get; set; }

        public bool Enable { get; set; }

    }
}
