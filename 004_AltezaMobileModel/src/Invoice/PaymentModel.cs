namespace Alteza.Mobile.Model.Invoice
{
    /// <summary>
    /// Payment start result: process URL, request id and status.
    /// </summary>
    public class PaymentModel
    {
        public string ProcessUrl { get; set; }
        public int RequestId { get; set; }
        public StatusModel Status { get; set; }
    }
}
