/*
 * Contract returning the available payment methods as an observable collection; it takes no user
 * or security argument.
 */
using Alteza.Mobile.Model.PaymentMethods;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.PaymentMethods
{
    public interface IPaymentMethodsService
    {
        Task<ObservableCollection<PaymentMethodsModel>> GetPaymentMethods();
    }
}
