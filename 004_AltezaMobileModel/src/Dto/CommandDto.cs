using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Vehicle;

namespace Alteza.Mobile.Model.Dto
{
    /// <summary>
    /// What a command screen is opened with: the command to run, its vehicle and the screen that
    /// asked.
    /// </summary>
    public class CommandDto
    {
        public CommandDto()
        {
        }

        public CommandDto(CommandStep commandExecute, EventModel model, SourceAction source)
        {
            CommandExecute = commandExecute;
            Model = model;
            Source = source;
        }

        public CommandStep CommandExecute { get; set; }
        public EventModel Model { get; set; }
        public SourceAction Source { get; set; }
    }
}
