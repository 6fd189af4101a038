namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Buyer data nested inside an invoice payment request.
    /// </summary>
    internal class BuyerRequest
    {
        public string Document { get; set; }

        public string DocumentType { get; set; }

        public string Name { get; set; }

        public AddressRequest Address { get; set; }
    }
}
