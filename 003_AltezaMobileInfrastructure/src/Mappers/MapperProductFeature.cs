using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Model.Feature;
using System.Linq;

namespace Alteza.Mobile.Infrastructure.Mappers
{
    /// <summary>
    /// Class MapperProductFeature.
    /// </summary>
    internal class MapperProductFeature
    {
        /// <summary>
        /// Maps to entity.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>ProductFeatureModel.</returns>
        public static ProductFeatureModel MapToEntity(ProductFeatureListResponse model)
        {
            // Features is always initialised, so callers get an empty list rather than null when
            // there is nothing to map.
            ProductFeatureModel list = new ProductFeatureModel { Features = new System.Collections.Generic.List<ProductFeatureOptionModel>() };
            // Only the first ProductFeature entry is read and the rest are ignored; that entry
            // throws if it is null or its Features list is null.
            if (model != null && (model.ProductFeature != null && model.ProductFeature.Any() && model.ProductFeature.FirstOrDefault().Features.Any()))

            {
                foreach (ProductFeatureOptionResponse response in model.ProductFeature.FirstOrDefault().Features)
                {
                    list.Features.Add(MapToEntity(response));
                }
            }
            return list;
        }

        /// <summary>
        /// Maps to entity.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>ProductFeatureOptionModel.</returns>
        public static ProductFeatureOptionModel MapToEntity(ProductFeatureOptionResponse model)
        {
            return new ProductFeatureOptionModel
            {
                Key = model.Key,
                Title = model.Title,
                GroupKey = model.GroupKey,
                Icon = model.Icon,
                NavigateTo = model.NavigateTo,
                Enable = model.Enable
            };
        }
    }
}
