namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Alarm type as an id and a display name.
    /// </summary>
    public class AlarmTypeResponse
    {
        public short Id { get; set; }

        public string Name { get; set; }
    }
}
