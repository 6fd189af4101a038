/*
 * Contract returning the onboarding models as an observable collection; it takes no arguments.
 */
using Alteza.Mobile.Model.OnBoardingStart;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Start
{
    public interface IStartService
    {
        Task<ObservableCollection<OnBoardingModel>> GetOnBoarding();
    }
}
