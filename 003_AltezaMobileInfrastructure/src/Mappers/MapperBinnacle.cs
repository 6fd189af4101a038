using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Model.Analytics;

namespace Alteza.Mobile.Infrastructure.Mappers
{
    internal static class MapperBinnacle
    {
        /// <summary>
        /// Copies the activity log entry field by field into the request shape.
        /// </summary>
        public static BinnacleRequest ConvertModelToRequest(Binnacle binnacle)
            => new BinnacleRequest
            {
                ServiceCode = binnacle.ServiceCode,
                UserName = binnacle.UserName,
                Source = binnacle.Source,
                EventDescription = binnacle.EventDescription,
                Date = binnacle.Date
            };

    }
}
