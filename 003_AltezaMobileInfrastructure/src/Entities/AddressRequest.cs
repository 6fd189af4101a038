namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Request body carrying only a street text.
    /// </summary>
    internal class AddressRequest
    {
        public string Street { get; set; }
    }
}
