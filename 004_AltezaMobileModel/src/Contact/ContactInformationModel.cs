namespace Alteza.Mobile.Model.Contact
{
    /// <summary>
    /// One way to reach a contact. Type tells which ("phone", "Email", "FacebookUri", ...).
    /// </summary>
    public class ContactInformationModel
    {
        public bool IsEmail { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
        public bool Default { get; set; }
    }
}
