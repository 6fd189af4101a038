/*
 * Contract that sends binnacle and counter models; neither method returns a result.
 */
using Alteza.Mobile.Model.Analytics;

namespace Alteza.Mobile.Cross.Services.Analytics
{
    public interface ICounterService
    {
        void SendBinnacle(Binnacle binnacle);
        void SendCounter(Counter counter);
    }
}
