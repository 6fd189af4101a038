using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// The features that belong to one named product.
    /// </summary>
    class ProductFeatureResponse
    {
        public List<ProductFeatureOptionResponse> Features { get; set; }

        public string Product { get; set; }
    }
}
