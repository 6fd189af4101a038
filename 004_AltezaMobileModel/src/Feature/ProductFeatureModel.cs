using System.Collections.Generic;

namespace Alteza.Mobile.Model.Feature
{
    /// <summary>
    /// A product and its enabled feature options.
    /// </summary>
    public class ProductFeatureModel
    {
        public string Product { get; set; }
        public List<ProductFeatureOptionModel> Features { get; set; }
    }
}
