using Alteza.Mobile.Infrastructure.Repositories.Counter;
using Alteza.Mobile.Model.Analytics;
using Alteza.Mobile.Model.Login;

namespace Alteza.Mobile.Cross.Services.Analytics
{
    /// <summary>
    /// Pass-through to the counter repository; both sends return nothing to the caller.
    /// </summary>
    public class CounterService : ICounterService
    {
        private readonly ICounterRepository counterRepository;

        public CounterService(ICounterRepository counterRepository)
        {
            this.counterRepository = counterRepository;
        }

        public void SendBinnacle(Binnacle binnacle)
        {
            this.counterRepository.SendBinnacle(binnacle);
        }

        public void SendCounter(Counter counter)
        {
            this.counterRepository.SendCounter(counter);
        }
    }
}
