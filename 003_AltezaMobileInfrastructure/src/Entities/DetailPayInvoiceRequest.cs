using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Payment request pairing a buyer with the invoices being paid and a locale.
    /// </summary>
    internal class DetailPayInvoiceRequest
    {
        public BuyerRequest Buyer { get; set; }          

        public List<InvoiceRequest> Invoices { get; set; }

        public string Locale { get; set; }
    }
}
