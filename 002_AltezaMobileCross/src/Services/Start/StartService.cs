using Alteza.Mobile.Infrastructure.Repositories.Start;
using Alteza.Mobile.Model.OnBoardingStart;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Start
{
    /// <summary>
    /// Loads the onboarding pages from the repository.
    /// </summary>
    public class StartService : IStartService
    {
        private readonly IStartRepository startRepository;

        public StartService(IStartRepository startRepository)
        {
            this.startRepository = startRepository;
        }

        public async Task<ObservableCollection<OnBoardingModel>> GetOnBoarding()
        {
            return await startRepository.GetOnBoarding();
        }
    }
}
