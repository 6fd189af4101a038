using System;
using System.Threading.Tasks;
using Alteza.Mobile.Cross.Services.Vehicle;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Vehicle;

namespace Alteza.Mobile.Cross.Facade
{
    /// <summary>
    /// Over GPRS the command service interrogates the unit for a token and turns it off with it;
    /// over satellite it sends the turn-off after a turn-off interrogation. A turn-off that was
    /// sent is then validated. The response carries the send's result, so a failure over a
    /// satellite-capable unit can be retried over satellite.
    /// </summary>
    public class TurnOffFacade : ITurnOffFacade
    {
        private readonly ICommandService commandService;

        public TurnOffFacade(ICommandService commandService)
        {
            this.commandService = commandService;
        }

        public event EventHandler<SendCommandDto> OnResponseTurnOff;

        public async Task SendTurnOff(SecurityModel security, EventModel vehicle, bool gprs)
        {
            var result = gprs
                ? await commandService.TurnOffGprs(security, vehicle.ServiceCode)
                : await commandService.TurnOffSatellite(security, vehicle.ServiceCode);

            // The satellite send reports nothing but its failure, so only validation tells.
            var isValid = (!gprs || result.State)
                && await CommandValidation.WaitExecution(() => commandService.ValidateResponseTurnOff(security, vehicle.ServiceCode), result.WaitTime);

            OnResponseTurnOff?.Invoke(this, new SendCommandDto { IsValid = isValid, Model = vehicle, CommandResult = result });
        }
    }
}
