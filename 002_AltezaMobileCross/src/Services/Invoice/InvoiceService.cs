using Alteza.Mobile.Cross.Cache;
using Alteza.Mobile.Infrastructure.Repositories.Invoice;
using Alteza.Mobile.Model.Invoice;
using Alteza.Mobile.Model.Login;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Invoice
{
    public class InvoiceService : IInvoiceService
    {
        private const string INVOICES = "INVOICES";
        private readonly ICacheService cacheService;
        private readonly IInvoiceRepository invoiceRepository;

        public InvoiceService(IInvoiceRepository invoiceRepository, ICacheService cacheService)
        {
            this.invoiceRepository = invoiceRepository;
            this.cacheService = cacheService;
        }

        #region PublicMethobds

        /// <summary>
        /// A cached value is returned to admin users in country 1 until it expires. Users who are
        /// not admin, or not in country 1, get null when nothing is cached.
        /// </summary>
        public async Task<StateAccountModel> GetBadgeInvoices(int countryId, SecurityModel security)
        {
            StateAccountModel stateAccountModel = null;

            if (security.Roles.Contains("admin") && countryId == 1 && cacheService.Exists(INVOICES))
            {
                stateAccountModel = cacheService.Get<StateAccountModel>(INVOICES);
            }
            else if (security.Roles.Contains("admin") && countryId == 1)
            {
                // The repository is given a 5 second timeout.
                stateAccountModel = await invoiceRepository.GetInvoices(security, TimeSpan.FromSeconds(5));

                if (stateAccountModel != null)
                {
                    // Only a non-null result is cached, for one day, so a failed fetch is retried
                    // on the next call.
                    cacheService.AddItem(INVOICES, stateAccountModel, TimeSpan.FromDays(1));
                }
                else
                {
                    // A null result becomes an empty model, so admins in country 1 never receive
                    // null here.
                    stateAccountModel = new StateAccountModel();
                }
            }

            return stateAccountModel;
        }

        /// <summary>
        /// Skips the cache and always asks the repository. It returns null unless the user is admin
        /// and countryId is 1.
        /// </summary>
        public async Task<StateAccountModel> GetInvoices(int countryId, SecurityModel security)
        {
            StateAccountModel stateAccountModel = null;
            if (security.Roles.Contains("admin") && countryId == 1)
            {
                stateAccountModel = await invoiceRepository.GetInvoices(security, TimeSpan.FromSeconds(5));
            }

            return stateAccountModel;
        }

        /// <summary>
        /// A single invoice is wrapped in a one-item list so both overloads share the same payment
        /// path.
        /// </summary>
        public Task<PaymentModel> ResolverUrlPayment(StateAccountModel stateAccount, InvoiceModel invoice, SecurityModel security)
        {
            return GetUrlPlaceToPay(stateAccount, new List<InvoiceModel>() { invoice }, security);
        }

        public Task<PaymentModel> ResolverUrlPayment(StateAccountModel stateAccount, IEnumerable<InvoiceModel> invoices, SecurityModel security)
        {
            return GetUrlPlaceToPay(stateAccount, invoices, security);
        }

        #endregion PublicMethobds

        #region PrivateMethod

        private Task<PaymentModel> GetUrlPlaceToPay(StateAccountModel stateAccount, IEnumerable<InvoiceModel> invoices, SecurityModel security)
        {
            // The buyer data comes from the account statement, with only the street filled in the
            // address.
            BuyerModel buyerModel = new BuyerModel
            {
                Document = stateAccount.CardCode,
                DocumentType = stateAccount.DocumentType,
                Name = stateAccount.CardName,
                Address = new AddressModel
                {
                    Street = stateAccount.Address
                }
            };

            DetailPayInvoiceModel detailPayInvoiceModel = new DetailPayInvoiceModel
            {
                Locale = "",
                Buyer = buyerModel,
                Invoices = invoices.ToList()
            };

            return invoiceRepository.GetUrlPlaceToPay(detailPayInvoiceModel, security);
        }

        #endregion PrivateMethod
    }
}
