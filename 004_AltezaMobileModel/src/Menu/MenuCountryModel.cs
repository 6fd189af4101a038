namespace Alteza.Mobile.Model.Menu
{
    /// <summary>
    /// Menu entry keyed by Key and grouped by GroupKey.
    /// </summary>
    public class MenuCountryModel
    {
        public string Key { get; set; }

        public string Title { get; set; }

        public string NavigateTo { get; set; }

        public string Icon { get; set; }

        public string GroupKey { get; set; }

        public bool Enable { get; set; }
    }
}
