namespace Alteza.Mobile.Model.Invoice
{
    /// <summary>
    /// Buyer identity and address for an invoice payment.
    /// </summary>
    public class BuyerModel
    {
        public AddressModel Address { get; set; }
        public string Document { get; set; }
        public string DocumentType { get; set; }
        public string Name { get; set; }
    }
}
