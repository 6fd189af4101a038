using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Account statement, with the invoice total, the due date and the days left before suspension.
    /// </summary>
    class StateAccountResponse
    {
        public string Address { get; set; }

        public string CardCode { get; set; }

        public string CardName { get; set; }

        /// <summary>
        /// The document type is bound from the Spanish key "TipoDoc".
        /// </summary>
        [JsonProperty("TipoDoc")]
        public string DocumentType { get; set; }

        public bool IsProcesed { get; set; }

        public double TotalInvoice { get; set; }

        public DateTime DueDate { get; set; }

        public int DaysForSuspension { get; set; }

        /// <summary>
        /// The invoices are bound from the "SapPaymentInvoices" key.
        /// </summary>
        [JsonProperty("SapPaymentInvoices")]
        public ObservableCollection<InvoiceResponse> Invoices { get; set; }

    }
}
