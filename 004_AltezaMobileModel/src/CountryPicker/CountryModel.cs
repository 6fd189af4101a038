namespace Alteza.Mobile.Model.CountryPicker
{
    /// <summary>
    /// A country offered for phone numbers: its name, calling code and flag.
    /// </summary>
    public class CountryModel
    {
        public string CountryName { get; set; }
        public int CountryCode { get; set; }
        public string FlagUrl { get; set; }
    }
}
