using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Model.Traffic;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alteza.Mobile.Infrastructure.Mappers
{
    /// <summary>
    /// Class MapperGooglePlaces.
    /// </summary>
    internal static class MapperGooglePlaces
    {
        /// <summary>
        /// Maps to entity.
        /// </summary>
        /// <param name="models">The models.</param>
        /// <returns>List&lt;GooglePlacesModel&gt;.</returns>
        public static List<GooglePlacesModel> MapToEntity(GooglePlacesResponse models)
        {
            List<GooglePlacesModel> list = new List<GooglePlacesModel>();
            // A null response gives an empty list, but a non-null response with a null Predictions
            // throws, because Any is called on it.
            if (models != null && models.Predictions.Any())
            {
                foreach (var response in models.Predictions)
                {
                    list.Add(MapToEntity(response));
                }
            }
            return list;
        }

        /// <summary>
        /// Same contract as the overload above, for the newer response shape; this path carries no
        /// Id onto the model.
        /// </summary>
        public static List<GooglePlacesModel> MapToEntity(GooglePlacesResponseV2 models)
        {
            List<GooglePlacesModel> list = new List<GooglePlacesModel>();
            if (models != null && models.Predictions.Any())
            {
                foreach (var response in models.Predictions)
                {
                    list.Add(MapPredictions(response));
                }
            }
            return list;
        }

        private static GooglePlacesModel MapPredictions(AddressPrediction item)
        {
            return new GooglePlacesModel
            {
                Description = item.Description,
                PlaceId = item.PlaceId,
                Reference = item.Reference,
                Types = item.Types
            };
        }

        /// <summary>
        /// Maps to entity.
        /// </summary>
        /// <param name="predictionResponse">The prediction response.</param>
        /// <returns>GooglePlacesModel.</returns>
        public static GooglePlacesModel MapToEntity(PredictionResponse predictionResponse)
        {
            return new GooglePlacesModel
            {
                Description = predictionResponse.Description,
                Id = predictionResponse.Id,
                PlaceId = predictionResponse.PlaceId,
                Reference = predictionResponse.Reference,
                Types = predictionResponse.Types
            };
        }

        /// <summary>
        /// Builds the places request for the given address.
        /// </summary>
        /// <param name="destinationAddres">The destination address.</param>
        /// <returns>PlacesRequest.</returns>
        public static PlacesRequest SetDataToGoogle(string destinationAddres)
        {
            // Each call creates a new token because the request is new, so the null-coalescing
            // assignment below always assigns; a token picked by random.Next(100000, 999999) has
            // six digits, from 100000 to 999998.
            Random random = new Random();
            PlacesRequest googleSetting = new PlacesRequest
            {
                Input = destinationAddres,
                Type = 3,
                Languaje = "es",
                Countries = new List<string> { "co", "ec" }
            };
            googleSetting.SessionToken ??= random.Next(100000, 999999).ToString();
            return googleSetting;
        }
    }
}
