namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Invoice reference sent for payment; the total is a string here but a double in
    /// InvoiceResponse.
    /// </summary>
    internal class InvoiceRequest
    {
        public string InvoiceDocNum { get; set; }

        public string InvoiceTotal { get; set; }
    }
}
