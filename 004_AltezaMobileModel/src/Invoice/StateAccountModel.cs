using System;
using System.Collections.ObjectModel;
using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.Invoice
{
    /// <summary>
    /// Account statement with its invoices. Only TotalInvoice notifies; replacing Invoices raises
    /// no change notification.
    /// </summary>
    public class StateAccountModel : NotifyPropertyChange
    {
        public string Address { get; set; }
        public string CardCode { get; set; }
        public string CardName { get; set; }
        public int DaysForSuspension { get; set; }
        public string DocumentType { get; set; }
        public DateTime DueDate { get; set; }
        public ObservableCollection<InvoiceModel> Invoices { get; set; }
        public bool IsProcesed { get; set; }

        double totalInvoice;
        public double TotalInvoice 
        {
            get { return totalInvoice; }
            set { SetPropertyValue(ref totalInvoice, value); }
        }
    }
}
