namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Tells whether a message of the given type should be shown.
    /// </summary>
    public class ShowMessageResponse
    {
        public string Type { get; set; }
        public bool IsVisible { get; set; }
    }
}
