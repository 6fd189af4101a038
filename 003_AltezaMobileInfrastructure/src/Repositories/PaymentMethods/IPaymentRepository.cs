using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Alteza.Mobile.Model.PaymentMethods;

namespace Alteza.Mobile.Infrastructure.Repositories.PaymentMethods
{
    public interface IPaymentRepository
    {
        /// <summary>
        /// Returns an ObservableCollection so the result can be bound straight to the UI.
        /// </summary>
        Task<ObservableCollection<PaymentMethodsModel>> GetPaymentMethods();
    }
}
