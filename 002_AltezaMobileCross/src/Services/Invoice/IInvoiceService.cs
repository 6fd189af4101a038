/*
 * Contract for account statements and payment links: a badge or full statement for each country,
 * and a payment model resolved from one invoice or several.
 */
using Alteza.Mobile.Model.Invoice;
using Alteza.Mobile.Model.Login;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Invoice
{
    public interface IInvoiceService
    {
        Task<StateAccountModel> GetBadgeInvoices(int countryId, SecurityModel security);
        Task<StateAccountModel> GetInvoices(int countryId, SecurityModel security);
        Task<PaymentModel> ResolverUrlPayment(StateAccountModel stateAccount, InvoiceModel invoice, SecurityModel security);
        /// <summary>
        /// Overload that takes several invoices at once instead of a single one.
        /// </summary>
        Task<PaymentModel> ResolverUrlPayment(StateAccountModel stateAccount, IEnumerable<InvoiceModel> invoices, SecurityModel security);
    }
}
