using System;
using System.Threading;
using System.Threading.Tasks;
using Alteza.Mobile.Cross.Services.Vehicle;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Vehicle;

namespace Alteza.Mobile.Cross.Facade
{
    /// <summary>
    /// Sends the interrogation over GPRS or satellite. Once the server accepts it, the unit has
    /// the command's wait time (in seconds) to report: a report through the real-time feed
    /// cancels the pending command and answers it there; otherwise the vehicle's last event is
    /// read, and the interrogation is valid when that event is newer than the vehicle's. An
    /// invalid response carries the vehicle as it was sent and the server's result, so that a
    /// satellite-capable unit can be interrogated again over satellite.
    /// </summary>
    public class InterrogateFacade : IInterrogateFacade
    {
        private readonly ICommandService commandService;
        private readonly ILocationService locationService;

        public InterrogateFacade(ICommandService commandService, ILocationService locationService)
        {
            this.commandService = commandService;
            this.locationService = locationService;
        }

        public event EventHandler<CommandSource> OnReceiveCommand;
        public event EventHandler<SendCommandDto> OnResponseInterrogation;

        public async void SendInterrogate(SecurityModel security, EventModel vehicle, bool gprs, SourceAction source)
        {
            var command = new CommandSource { ServiceCode = vehicle.ServiceCode, Source = source, CancellationTokenSource = new CancellationTokenSource() };
            OnReceiveCommand?.Invoke(this, command);

            var response = new SendCommandDto { Model = vehicle, Source = source, CommandResult = new CommandResultModel() };
            try
            {
                response.CommandResult = gprs
                    ? await commandService.InterrogateGprs(security, vehicle.ServiceCode)
                    : await commandService.InterrogateSatellite(security, vehicle.ServiceCode);

                if (response.CommandResult.State)
                {
                    await Task.Delay(TimeSpan.FromSeconds(response.CommandResult.WaitTime), command.CancellationTokenSource.Token);

                    var lastEvent = await locationService.GetLastEvent(security, vehicle.ServiceCode);
                    if (lastEvent != null && lastEvent.Date > vehicle.Date)
                    {
                        response.IsValid = true;
                        response.Model = lastEvent;
                    }
                }
            }
            catch (OperationCanceledException) when (command.CancellationTokenSource.IsCancellationRequested)
            {
                return;
            }
            catch (Exception)
            {
                // A failed request is answered as an interrogation that did not locate the unit.
                response.IsValid = false;
            }

            OnResponseInterrogation?.Invoke(this, response);
        }
    }
}
