using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Services.PaymentMethods;
using Alteza.Mobile.Model.PaymentMethods;
using System.Collections.ObjectModel;

namespace Alteza.Mobile.Cross.ViewModels
{
    /// <summary>
    /// Read-only list of the available payment methods.
    /// </summary>
    public class PaymentMethodsViewModel : ViewModelBase
    {
        #region Private
        private readonly IPaymentMethodsService PaymentMethodsService;
        private ObservableCollection<PaymentMethodsModel> paymentMethods;
        #endregion

        #region Properties
        public ObservableCollection<PaymentMethodsModel> PaymentMethods { get { return paymentMethods; } set { SetPropertyValue(ref paymentMethods, value); } }
        #endregion

        #region Constructor
        public PaymentMethodsViewModel(IPaymentMethodsService paymentMethodsService)
        {
            PaymentMethodsService = paymentMethodsService;
            // Runs as fire-and-forget from the constructor, so PaymentMethods is null until the
            // service replies, and stays null if loading fails.
            Initialize();
        }
        #endregion

        #region Functions
        private async void Initialize()
        {
            try
            {
                PaymentMethods = await PaymentMethodsService.GetPaymentMethods();
            }
            catch
            {
                // Leave PaymentMethods unset when the service cannot be reached.
            }
        }
        #endregion
    }
}
