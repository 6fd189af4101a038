using System.Collections.Generic;
using System.Linq;
using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Model.Vehicle;

namespace Alteza.Mobile.Infrastructure.Mappers
{
    /// <summary>Class MapperGroups.</summary>
    internal static class MapperGroups
    {
        /// <summary>Maps to entity.</summary>
        /// <param name="response">The response.</param>
        /// <returns>GroupModel.</returns>
        public static GroupModel MapToEntity(GroupResponse response)
        {
            // Throws if ServiceCodes is null; an empty ServiceCodes gives an empty list.
            return new GroupModel
            {
                CustomerId = response.CustomerId,
                Id = response.Id,
                Name = response.Name,
                ServiceCodes = response.ServiceCodes.Select(x => x.ServiceCode).ToList()
            };
        }

        /// <summary>Maps to entity.</summary>
        /// <param name="response">The response.</param>
        /// <returns>List&lt;GroupModel&gt;.</returns>
        public static List<GroupModel> MapToEntity(this List<GroupResponse> response)
        {
            List<GroupModel> list = new List<GroupModel>();
            // A null or empty input gives an empty list, never null; a null element inside the
            // list throws in the single-item overload.
            if (response != null && response.Any())
            {
                foreach (GroupResponse models in response)
                {
                    list.Add(MapToEntity(models));
                }
            }

            return list;
        }
    }
}
