using System;
using System.Linq;
using System.Threading.Tasks;
using Alteza.Mobile.Cross.Resources;
using Alteza.Mobile.Model.Invoice;

namespace Alteza.Mobile.Cross.Extensions
{
    /// <summary>
    /// Whether the user must be warned that the service will be suspended for unpaid invoices,
    /// and the warning's text.
    /// </summary>
    public class PaymentAction
    {
        public bool ShowWarning { get; set; }
        public string Warning { get; set; }
    }

    public static class PaymentExtends
    {
        /// <summary>
        /// An account with an expired invoice is warned; the text gives the days left before the
        /// suspension when the account reports them.
        /// </summary>
        public static Task<PaymentAction> ServiceSuspensionAnalyzer(this StateAccountModel account)
        {
            var expired = account.Invoices != null && account.Invoices.Any(x => x.IsExpired);
            return Task.FromResult(Analyze(expired, account.DaysForSuspension));
        }

        /// <summary>
        /// An expired invoice is warned; the text gives the days left before its suspension date.
        /// </summary>
        public static Task<PaymentAction> ServiceSuspensionAnalyzer(this InvoiceModel invoice)
        {
            var days = (int)Math.Ceiling((invoice.SuspensionDate.Date - DateTime.Now.Date).TotalDays);
            return Task.FromResult(Analyze(invoice.IsExpired, days));
        }

        private static PaymentAction Analyze(bool expired, int daysForSuspension)
        {
            if (!expired)
            {
                return new PaymentAction { ShowWarning = false, Warning = string.Empty };
            }

            var warning = daysForSuspension > 0
                ? string.Format(AppResources.strNoticeSuspendedForDays, daysForSuspension)
                : AppResources.strNoticeSuspended;

            return new PaymentAction { ShowWarning = true, Warning = warning };
        }
    }
}
