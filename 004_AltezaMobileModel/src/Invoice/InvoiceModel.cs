using System;
using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.Invoice
{
    /// <summary>
    /// One invoice row. Only DocDate, IsChecked, IsPending, Period and PublicDisplay notify the UI.
    /// </summary>
    public class InvoiceModel : NotifyPropertyChange
    {
        public int DaysPastDue { get; set; }

        DateTime docDate;
        public DateTime DocDate
        {
            get { return docDate; }
            set { SetPropertyValue(ref docDate, value); }
        }

        public DateTime DueDate { get; set; }
        public string Id { get; set; }
        public double InvoiceTotal { get; set; }

        bool isChecked;
        public bool IsChecked 
        {
            get { return isChecked; }
            set { SetPropertyValue(ref isChecked, value); }
        }

        /// <summary>
        /// Computed on each read from the device date, so it changes at midnight without any
        /// notification. Example: due yesterday and not pending gives true; pending is never
        /// expired.
        /// </summary>
        public bool IsExpired => DueDate.Date < DateTime.Now.Date && !IsPending;

        bool isPending;
        public bool IsPending
        {
            get { return isPending; }
            set { SetPropertyValue(ref isPending, value); }
        }

        string period;
        public string Period
        {
            get { return period; }
            set { SetPropertyValue(ref period, value); }
        }

        public DateTime SuspensionDate { get; set; }
        public double Value { get; set; }

        string publicDisplay;
        public string PublicDisplay
        {
            get { return publicDisplay; }
            set { SetPropertyValue(ref publicDisplay, value); }
        }
    }
}
