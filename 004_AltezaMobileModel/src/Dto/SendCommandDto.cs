using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Vehicle;

namespace Alteza.Mobile.Model.Dto
{
    /// <summary>
    /// Reply to a command sent to a vehicle, for the screen (Source) that sent it.
    /// </summary>
    public class SendCommandDto
    {
        public CommandResultModel CommandResult { get; set; }
        public EventModel Model { get; set; }
        public bool IsValid { get; set; }
        public bool IsRealTime { get; set; }
        public SourceAction Source { get; set; }
    }
}
