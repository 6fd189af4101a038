using Alteza.Mobile.Model.Invoice;

namespace Alteza.Mobile.Model.Dto
{
    /// <summary>
    /// An invoice with the account it belongs to.
    /// </summary>
    public class InvoiceDetailDto
    {
        public StateAccountModel Account { get; set; }
        public InvoiceModel Invoice { get; set; }
    }
}
