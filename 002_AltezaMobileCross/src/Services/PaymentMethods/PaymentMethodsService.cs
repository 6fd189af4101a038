using Alteza.Mobile.Cross.Providers.Translate;
using Alteza.Mobile.Infrastructure.Repositories.PaymentMethods;
using Alteza.Mobile.Model.PaymentMethods;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.PaymentMethods
{
    public class PaymentMethodsService : IPaymentMethodsService
    {
        private readonly IPaymentRepository PaymentMethodsRepository;

        private readonly ITranslateService TranslateService;

        public PaymentMethodsService(IPaymentRepository paymentMethodsRepository)
        {
            PaymentMethodsRepository = paymentMethodsRepository;
            // The translation service is resolved from the container here instead of being
            // injected, so it must already be registered when this service is built.
            TranslateService = Startup.Resolve<ITranslateService>();
        }

        public async Task<ObservableCollection<PaymentMethodsModel>> GetPaymentMethods()
        {
            var response = await PaymentMethodsRepository.GetPaymentMethods();
            foreach (PaymentMethodsModel paymentMethodsModel in response)
            {
                // Only a title or description containing "str" is treated as a translation key and
                // replaced. Any other text is shown as the repository sent it. A null Title or
                // Description throws here.
                if (paymentMethodsModel.Title.Contains("str"))
                {
                    paymentMethodsModel.Title = TranslateService.Get(paymentMethodsModel.Title);
                }

                if (paymentMethodsModel.Description.Contains("str"))
                {
                    paymentMethodsModel.Description = TranslateService.Get(paymentMethodsModel.Description);
                }
            }

            return response;
        }
    }
}
