/*
 * Runs the turn-on as two calls to the command service and reports the outcome through one event
 * per call instead of a return value.
 */
using System;
using System.Threading.Tasks;
using Alteza.Mobile.Cross.Services.Vehicle;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Vehicle;

namespace Alteza.Mobile.Cross.Facade
{
    /// <summary>
    /// Sends the turn-on over GPRS and, once the server accepts it, validates that the unit
    /// carried it out.
    /// </summary>
    public class TurnOnFacade : ITurnOnFacade
    {
        private readonly ICommandService commandService;

        public TurnOnFacade(ICommandService commandService)
        {
            this.commandService = commandService;
        }

        public event EventHandler<SendCommandDto> OnResponseTurnOn;

        public async Task SendTurnOn(SecurityModel security, EventModel vehicle)
        {
            var result = await commandService.TurnOnGprs(security, vehicle.ServiceCode);

            // Short-circuits: a rejected request skips validation and reports IsValid false, while
            // an accepted one hands the validation call and the server's WaitTime to
            // CommandValidation.WaitExecution.
            var isValid = result.State
                && await CommandValidation.WaitExecution(() => commandService.ValidateResponseTurnOn(security, vehicle.ServiceCode), result.WaitTime);

            // Raised for both outcomes with the raw result; an exception from either call leaves
            // it unraised.
            OnResponseTurnOn?.Invoke(this, new SendCommandDto { IsValid = isValid, Model = vehicle, CommandResult = result });
        }
    }
}
