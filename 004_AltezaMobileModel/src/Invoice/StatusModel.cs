using System;

namespace Alteza.Mobile.Model.Invoice
{
    /// <summary>
    /// Payment status with date, message and reason.
    /// </summary>
    public class StatusModel
    {
        public DateTime Date { get; set; }
        public string Message { get; set; }
        public string Reason { get; set; }
        public string Status { get; set; }
    }
}
