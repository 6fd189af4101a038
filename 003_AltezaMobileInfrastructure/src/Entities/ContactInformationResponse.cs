namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// One contact entry, with Default marking the preferred one.
    /// </summary>
    internal class ContactInformationResponse
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public string Type { get; set; }

        public bool Default { get; set; }
    }
}
