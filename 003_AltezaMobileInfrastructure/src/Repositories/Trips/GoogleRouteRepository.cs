using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;


using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Infrastructure.Mappers;

namespace Alteza.Mobile.Infrastructure.Repositories.Trips
{
    public class GoogleRouteRepository : IGoogleRouteRepository
    {
        private readonly string UriGoogleSnapToRoad;

        public GoogleRouteRepository(ISettings settings)
        { 
            UriGoogleSnapToRoad = HttpService.UrlServiceFormatter(settings.Services.GoogleSnapToRoad);
        }

        /// <summary>
        /// eventsDay must already be a path string in the form the snap service expects, since it
        /// goes into the query as is. interpolate=true asks the service to add points along the
        /// road as well as the snapped ones.
        /// </summary>
        public Task<List<PointDto>> GetGoogleSnapToRoad(string eventsDay, string key )
        {
            var headers = new Dictionary<string, string>();
            // No headers are sent, so the key in the query string is the only credential. When the
            // status is not a success, Data is an empty GoogleSnappedResponse, and that is what
            // gets mapped.
            var responseDeserialize = HttpService.Get<GoogleSnappedResponse>($"{this.UriGoogleSnapToRoad}?interpolate=true&key={key}&path={eventsDay}", headers).Result;
            if (responseDeserialize.IsException)
                throw responseDeserialize.Exception;

            return Task.FromResult(MapperTrip.MapToEntity(responseDeserialize.Data));
        }

       
    }
}
