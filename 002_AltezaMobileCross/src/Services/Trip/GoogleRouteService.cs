using Alteza.Mobile.Infrastructure.Repositories.Trips;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Map;
using Alteza.Mobile.Model.VehicleRoute;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Trip
{
    public class GoogleRouteService : IGoogleRouteService
    {
        #region [Members]
        private readonly IGoogleRouteRepository googleRouteRepository;
        #endregion

        #region [Constructors]

        public GoogleRouteService(IGoogleRouteRepository googleRouteRepository)
        {
            this.googleRouteRepository = googleRouteRepository;
        }

        #endregion

        #region [Methods]
        /// <summary>
        /// Sends points in batches of at most 100, e.g. 250 events make 3 requests of 100, 100 and
        /// 50. An empty list makes no request and returns an empty list.
        /// </summary>
        public async Task<List<Coordinate>> GetGoogleSnapToRoad(List<EventDayModel> eventsDay)
        {
            var coordinates = new List<Coordinate>();
            const Int32 range = 100;
            var count = Convert.ToInt32(Math.Ceiling(Convert.ToDouble((double)eventsDay.Count / range)));
            for (var i = 0; i < count; i++)
            {
                var events = eventsDay.Skip(i * range).Take(range).ToList();

                // Commas are turned into dots so cultures using a decimal comma still produce
                // "lat,lng" pairs.
                var points = events.Select(x => $"{x.Latitude.ToString().Replace(",", ".")},{x.Longitude.ToString().Replace(",", ".")}");

                var stPoints = string.Join("|", points);
                var coordinateResult = await googleRouteRepository.GetGoogleSnapToRoad(stPoints, "YOUR_GOOGLE_API_KEY");
                if (coordinateResult.Any())
                {
                    coordinates.AddRange(coordinateResult.Select(p => new Coordinate() { Latitude = p.Location.Latitude, Longitude = p.Location.Longitude }).ToList());

                    // OriginalIndex is relative to the batch, so it is matched against j within
                    // this batch; matching events get their positions overwritten with the snapped
                    // ones.
                    for (int j = 0; j < events.Count(); j++)
                    {
                        var result = coordinateResult.FirstOrDefault(x => x.OriginalIndex == j);
                        if (result != null)
                        {
                            events[j].Latitude = result.Location.Latitude;
                            events[j].Longitude = result.Location.Longitude;
                        }
                    }
                }
                else
                {
                    // When a batch returns nothing, its raw positions are kept so the route has no
                    // gap.
                    coordinates.AddRange(events.Select(x => new Coordinate() { Latitude = x.Latitude, Longitude = x.Longitude }).ToList());
                }

            }
            return coordinates;
        }


        #endregion
    }
}
