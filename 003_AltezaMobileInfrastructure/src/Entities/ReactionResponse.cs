namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// One selectable reaction, with its stored byte value and its image resources.
    /// </summary>
    public class ReactionResponse
    {
        public string AlternateResource { get; set; }

        public string ResourceName { get; set; }

        public byte Value { get; set; }
    }
}
