namespace Alteza.Mobile.Model.Setting
{
    /// <summary>
    /// One entry of the account menu. Text and Title hold translation keys until translated.
    /// </summary>
    public class SettingModel
    {
        public int Id { get; set; }
        public string Icon { get; set; }
        public string IconAction { get; set; }
        public int Order { get; set; }
        public string Text { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
    }
}
