using System.Collections.Generic;
using System.Linq;
using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Model.Vehicle;

namespace Alteza.Mobile.Infrastructure.Mappers
{
    internal static class MapperFuelLevel
    {
        public static List<FuelLevelModel> MapToEntity(List<FuelLevelResponse> models)
        {
            var list = new List<FuelLevelModel>();

            if (models != null)
            {
                // If every date has year 1, the DateTime default, the whole series is dropped and
                // an empty list returned; one real date keeps all entries, defaults included.
                if (models.Any(m => m.Date.Year != 1))
                {
                    foreach (var fuelLevel in models)
                        list.Add(MapToEntity(fuelLevel));
                }
            }

            return list;
        }


        public static FuelLevelModel MapToEntity(FuelLevelResponse model)
            => new FuelLevelModel
            {
                Level = model.Level,
                Date = model.Date
            };
    }
}
