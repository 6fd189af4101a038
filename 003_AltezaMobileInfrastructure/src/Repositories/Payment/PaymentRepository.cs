using Alteza.Mobile.Infrastructure.Repositories.PaymentMethods;
using Alteza.Mobile.Model.PaymentMethods;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.Payment
{
    public class PaymentRepository : IPaymentRepository
    {
        public PaymentRepository()
        {

        }

        /// <summary>
        /// Fixed list; the order is the display order. Entries with an empty Image are section
        /// headings, and entries with LineVisible are separators. Values beginning with "str" look
        /// like resource keys.
        /// </summary>
        public Task<ObservableCollection<PaymentMethodsModel>> GetPaymentMethods()
        {
            var paymentsMethods = new ObservableCollection<PaymentMethodsModel> {
                new PaymentMethodsModel{ Image ="", Title="strPointsPay", Description=""},
                new PaymentMethodsModel{ Image ="efecty", Title="Efecty", Description="strEfecty"},
                new PaymentMethodsModel{ Image ="via_baloto", Title="Vía Baloto", Description="strBaloto"},
                new PaymentMethodsModel{ Image ="", Title="", Description="           ",  LineVisible=true},

                new PaymentMethodsModel{ Image ="", Title="strOthers", Description=""},
                new PaymentMethodsModel{ Image ="bancolombia", Title="Bancolombia", Description="strBancolombia"},
                new PaymentMethodsModel{ Image ="occidente", Title="Banco de Occidente", Description="strEnrollAccount"},
                new PaymentMethodsModel{ Image ="popular", Title="Banco Popular", Description="strEnrollAccount"},
                new PaymentMethodsModel{ Image ="", Title="", Description="           ",  LineVisible=true},

                new PaymentMethodsModel{ Image ="", Title="strChainStores", Description=""},
                new PaymentMethodsModel{ Image ="exito", Title="Éxito", Description=""},
                new PaymentMethodsModel{ Image ="surtimax", Title="Surtimax", Description=""},
                new PaymentMethodsModel{ Image ="carulla", Title="Carulla", Description=""}
                };

            return Task.FromResult(paymentsMethods);

        }
    }
}
