using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Vehicle;

namespace Alteza.Mobile.Cross.Services.Vehicle
{
    /// <summary>
    /// Carries one update: a command response or a vehicle event, and where it came from.
    /// </summary>
    public class EventUpdate
    {
        public EventUpdate()
        { }
        public SendCommandDto CommandResponse { get; set; }
        public EventModel Event { get; set; }

        public Enum.EventSource EventSource { get; set; }
    }
}
