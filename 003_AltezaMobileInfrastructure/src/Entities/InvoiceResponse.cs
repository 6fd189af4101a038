using Newtonsoft.Json;
using System;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Invoice as read back from the server, with dates, balance and status.
    /// </summary>
    internal class InvoiceResponse
    {
        public int DaysPastDue { get; set; }

        [JsonProperty("DocDate")]
        public DateTime DocumentDate { get; set; }

        public DateTime DueDate { get; set; }

        /// <summary>
        /// The document number is parsed as an int, so a value that is not numeric fails to
        /// deserialize.
        /// </summary>
        [JsonProperty("InvoiceDocNum")]
        public int InvoiceDocumentNumber { get; set; }

        public double InvoiceTotal { get; set; }

        public bool IsPending { get; set; }

        public DateTime SuspensionDate { get; set; }

        public string PublicDisplay { get; set; }
    }
}
