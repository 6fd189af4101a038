using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Wraps the feature sets, one for each product.
    /// </summary>
    class ProductFeatureListResponse
    {
        public List<ProductFeatureResponse> ProductFeature { get; set; }
    }
}
