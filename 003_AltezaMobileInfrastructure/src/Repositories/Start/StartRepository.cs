using Alteza.Mobile.Model.OnBoardingStart;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.Start
{
    /// <summary>
    /// Serves fixed onboarding pages locally with no network call.
    /// </summary>
    public class StartRepository : IStartRepository
    {
        public StartRepository()
        {
        }

        public Task<ObservableCollection<OnBoardingModel>> GetOnBoarding()
        {
            return Task.FromResult(ListOnBoarding());
        }

        private ObservableCollection<OnBoardingModel> ListOnBoarding()
        {
            return new ObservableCollection<OnBoardingModel>
            {
                new OnBoardingModel{
                    // Image names and text values are resource keys resolved by the view, not
                    // display text; the list order is the page order.
                    BackgroundImage="onboarding1",
                    Title = "strBoarding1Title",
                    Description="strBoarding1Description",
                },
                new OnBoardingModel{
                    BackgroundImage="onboarding2",
                    Title = "strBoarding2Title",
                    Description="strBoarding2Description",
                },
                new OnBoardingModel{
                    BackgroundImage="onboarding3",
                    Title = "strBoarding3Title",
                    Description="strBoarding3Description",
                },
                new OnBoardingModel{
                    BackgroundImage="onboarding4",
                    Title = "strBoarding4Title",
                    Description="strBoarding4Description",
                }
            };
        }
    }
}
