using System;
using System.Threading.Tasks;
using Alteza.Mobile.Model.Invoice;
using Alteza.Mobile.Model.Login;

namespace Alteza.Mobile.Infrastructure.Repositories.Invoice
{
    public interface IInvoiceRepository
    {
        /// <summary>
        /// Fetches the account state for a time window given as a TimeSpan rather than fixed dates.
        /// </summary>
        Task<StateAccountModel> GetInvoices(SecurityModel security, TimeSpan timeSpan);
        /// <summary>
        /// Returns the payment data for paying the invoice described by detailPay.
        /// </summary>
        Task<PaymentModel> GetUrlPlaceToPay(DetailPayInvoiceModel detailPay, SecurityModel security);
    }
}
