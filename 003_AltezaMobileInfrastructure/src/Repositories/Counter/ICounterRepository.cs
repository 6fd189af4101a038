using Alteza.Mobile.Model.Analytics;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.Counter
{
    /// <summary>
    /// Sends counters and binnacle entries to the log service.
    /// </summary>
    public interface ICounterRepository
    {
        /// <summary>
        /// Send the counter to AltezaLog
        /// </summary>
        /// <param name="counter">Counter</param>
        /// <returns>Task</returns>
        Task SendCounter(Model.Analytics.Counter counter);

        /// <summary>
        /// Send the binnacle to AltezaLog
        /// </summary>
        /// <param name="binnacle">Binnacle</param>
        /// <returns>True or false</returns>
        Task<bool> SendBinnacle(Binnacle binnacle);
    }
}
