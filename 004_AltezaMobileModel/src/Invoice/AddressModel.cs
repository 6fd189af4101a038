namespace Alteza.Mobile.Model.Invoice
{
    /// <summary>
    /// Invoice address holding only the street.
    /// </summary>
    public class AddressModel
    {
        public string Street { get; set; }
    }
}
