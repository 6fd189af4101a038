namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Loose key/value pair whose value type depends on the key.
    /// </summary>
    public class InfoResponse
    {
        public string Key { get; set; }

        public object Value { get; set; }
    }
}
