/*
 * Invoice path segments and a key, set by Settings for every environment.
 */
namespace Alteza.Mobile.Model.Configuration
{
    public class WordText
    {
        public string GetInvoice { get; set; }
        public string PostProcessInvoice { get; set; }
        public string ApiKeyCT { get; set; }
    }

}
