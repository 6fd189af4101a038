using System.Threading.Tasks;
using Alteza.Mobile.Model.Analytics;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Infrastructure.Mappers;


namespace Alteza.Mobile.Infrastructure.Repositories.Counter
{
    /// <summary>
    /// Sends analytics events to the event log service.
    /// </summary>
    public class CounterRepository : ICounterRepository
    {
        private readonly string ApiUriBinnacle;

        public CounterRepository(ISettings settings)
        {
            ApiUriBinnacle = HttpService.UrlServiceFormatter(settings.Services.Bitacora); ;
        }

        /// <summary>
        /// Send Binnacle
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="binnacle">Binnacle Modal</param>
        public Task<bool> SendBinnacle(Binnacle binnacle)
        {
            //Convert binnacle a BinnacleRequest
            var binnacleRequest = MapperBinnacle.ConvertModelToRequest(binnacle);

            // Blocks on the post; the returned task is already completed when handed back.
            var restResponse = HttpService.Post($"{ApiUriBinnacle}/Bitacora/AddEventBitacora", binnacleRequest).Result;

            // A failed post rethrows the exception carried in the response.
            if (restResponse.IsException) throw restResponse.Exception;

            return Task.FromResult(restResponse.Data);
        }

        public Task SendCounter(Model.Analytics.Counter counter)
        {
            // Counters are accepted and dropped; nothing is sent.
            return Task.CompletedTask;
        }
    }
}
