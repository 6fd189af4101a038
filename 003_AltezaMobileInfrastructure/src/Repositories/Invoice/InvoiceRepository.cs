using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Infrastructure.Helpers;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Model.Invoice;
using Alteza.Mobile.Model.Login;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.Invoice
{
    public class InvoiceRepository : IInvoiceRepository
    {
        /// <summary>
        /// Both endpoint paths come from settings text and are appended to the invoice service URL.
        /// </summary>
        public readonly string PostProcessInvoice;

        private readonly  string GetInvoice;
        private readonly string urlApp;

        public InvoiceRepository(ISettings settings)
        {          
                urlApp = settings.Services.Invoice.UrlServiceFormatter();
                GetInvoice = settings.WordText.GetInvoice;
                PostProcessInvoice = settings.WordText.PostProcessInvoice;
        }

        /// <summary>
        /// Sends the raw JWT with no "bearer" prefix, unlike LocationRepository. A null body
        /// returns null rather than an empty account.
        /// </summary>
        public Task<StateAccountModel> GetInvoices(SecurityModel security, TimeSpan timeSpan)
        {
            StateAccountModel invoices = null;
            var authenticationHeader = new Dictionary<string, string>
            {
                { "Authorization", security.TokenJwt }
            };
            var result =   HttpService.Get<StateAccountResponse>($"{urlApp}/{GetInvoice}", authenticationHeader, timeSpan).Result;

            if (result.IsException)
            {
                throw result.Exception;
            }

            if (result.Data != null)
            {
                invoices = MapRequestToModel(result.Data);
            }

            return Task.FromResult(invoices);
        }

        /// <summary>
        /// Returns null when the service answers with no body; a failed call throws instead.
        /// </summary>
        public Task<PaymentModel> GetUrlPlaceToPay(DetailPayInvoiceModel detailPay, SecurityModel security)
        {
            PaymentModel result = null;
            var authenticationHeader = new Dictionary<string, string>
            {
                { "Authorization", security.TokenJwt }
            };

            object detailPayRequest = MapDetailPayInvoice(detailPay);
            var response = HttpService.Post<PaymentResponse>($"{urlApp}/{PostProcessInvoice}", detailPayRequest, authenticationHeader).Result;

            if (response.IsException)
            {
                throw response.Exception;
            }

            if (response.Data != null)
            {
                result = MapRequestToPaymentModel(response.Data);
            }
            return Task.FromResult(result);

        }

        #region Maps
        /// <summary>
        /// A null list maps to an empty collection, so Invoices on the model is never null.
        /// </summary>
        private static ObservableCollection<InvoiceModel> InvoicesToModel(ObservableCollection<InvoiceResponse> invoices)
        {
            ObservableCollection<InvoiceModel> invoiceModels = new ObservableCollection<InvoiceModel>();

            if (invoices != null)
            {
                foreach (var invoice in invoices)
                {
                    invoiceModels.Add(
                        new InvoiceModel
                        {
                            DocDate = invoice.DocumentDate,
                            DueDate = invoice.DueDate,
                            SuspensionDate= invoice.SuspensionDate,
                            IsPending = invoice.IsPending,
                            Value = invoice.InvoiceTotal,
                            Id = invoice.InvoiceDocumentNumber.ToString(),
                            Period = invoice.DocumentDate.ToString("MMMM").StartUpper(),
                            PublicDisplay = invoice.PublicDisplay
                        });
                }
            }
            else
            {
                invoiceModels = new ObservableCollection<InvoiceModel>();
            }

            return invoiceModels;
        }

        private static StateAccountModel MapRequestToModel(StateAccountResponse stateAccountResponse)
        {
            return new StateAccountModel
            {
                Address = stateAccountResponse.Address,
                CardCode = stateAccountResponse.CardCode,
                CardName = stateAccountResponse.CardName,
                DaysForSuspension = stateAccountResponse.DaysForSuspension,
                DocumentType = stateAccountResponse.DocumentType,
                TotalInvoice = stateAccountResponse.TotalInvoice,
                Invoices = InvoicesToModel(stateAccountResponse.Invoices)
            };
        }

        private AddressRequest MapAddressRequest(AddressModel address)
        {
            return new AddressRequest()
            {
                Street = address.Street
            };
        }

        private BuyerRequest MapBuyerRequest(BuyerModel buyer)
        {
            return new BuyerRequest()
            {
                Document = buyer.Document,
                DocumentType = buyer.DocumentType,
                Name = buyer.Name,
                Address= MapAddressRequest(buyer.Address)
            };
        }

        /// <summary>
        /// Invoices on the model must not be null, because ToList is called on it directly.
        /// </summary>
        private object MapDetailPayInvoice(DetailPayInvoiceModel detailPayInvoiceModel)
        {
            return new DetailPayInvoiceRequest()
            {
                Buyer = MapBuyerRequest(detailPayInvoiceModel.Buyer),
                Invoices = MapInvoicesRequest(detailPayInvoiceModel.Invoices.ToList()),
                Locale = detailPayInvoiceModel.Locale
            };
        }

        /// <summary>
        /// Amounts and document numbers are sent as strings through ToString, so their format
        /// follows the current culture.
        /// </summary>
        private List<InvoiceRequest> MapInvoicesRequest(List<InvoiceModel> invoices)
        {
            List<InvoiceRequest> invoiceModels = new List<InvoiceRequest>();

            if (invoices != null && invoices.Count > 0)
            {
                foreach (var invoice in invoices)
                {
                    invoiceModels.Add(
                        new InvoiceRequest
                        {
                            InvoiceDocNum = invoice.Id.ToString(),
                            InvoiceTotal = invoice.Value.ToString()
                        });
                }
            }
            else
            {
                invoiceModels = new List<InvoiceRequest>();
            }

            return invoiceModels;
        }

        private PaymentModel MapRequestToPaymentModel(PaymentResponse data)
        {
            return new PaymentModel
            {
                ProcessUrl = data.ProcessUrl,
                RequestId = data.RequestId,
                Status = MapRequestToStatusPayment(data.Status)
            };
        }

        /// <summary>
        /// Status must not be null in the response, because its fields are read directly.
        /// </summary>
        private StatusModel MapRequestToStatusPayment(StatusResponse data)
        {
            return new StatusModel
            {
                Date = data.date,
                Message = data.message,
                Reason = data.reason,
                Status = data.status
            };
        }
        #endregion
    }
}
