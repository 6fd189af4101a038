using Alteza.Mobile.Model.OnBoardingStart;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.Start
{
    public interface IStartRepository
    {
        /// <summary>
        /// Onboarding screens shown at start, returned ready for binding.
        /// </summary>
        Task<ObservableCollection<OnBoardingModel>> GetOnBoarding();
    }
}
