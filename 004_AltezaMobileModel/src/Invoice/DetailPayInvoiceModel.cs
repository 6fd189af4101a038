using System.Collections.Generic;

namespace Alteza.Mobile.Model.Invoice
{
    /// <summary>
    /// Payment request body: buyer, chosen invoices and locale.
    /// </summary>
    public class DetailPayInvoiceModel
    {
        public BuyerModel Buyer { get; set; }
        public List<InvoiceModel> Invoices { get; set; }
        public string Locale { get; set; }
    }
}
