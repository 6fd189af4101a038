using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Facade;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Vehicle;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Alteza.Mobile.Cross.ViewModels
{
    /// <summary>
    /// Sends a turn-off and shows the outcome. On failure over satellite, the user is offered a
    /// retry limited by the attempts the server reports as remaining.
    /// </summary>
    public class CommandTurnOffViewModel : ViewModelBase
    {
        #region Variables Privadas

        private CommandStep commandStep;
        private EventModel eventModel;
        private bool isRunningCommand;
        private string serviceCode;
        private SourceAction source;

        private readonly ITurnOffFacade turnOffFacade;

        #endregion

        #region Propiedades

        public CommandStep CommandStep
        {
            get => commandStep;

            set => SetPropertyValue(ref commandStep, value);
        }

        public EventModel EventModel
        {
            get => eventModel;

            set => SetPropertyValue(ref eventModel, value);
        }

        public bool IsRunningCommand
        {
            get => isRunningCommand;

            set => SetPropertyValue(ref isRunningCommand, value);
        }

        public string ServiceCode
        {
            get => serviceCode;

            set => SetPropertyValue(ref serviceCode, value);
        }

        public SourceAction Source
        {
            get => source;

            set => SetPropertyValue(ref source, value);
        }

        #endregion

        #region Comandos

        public ICommand AcceptCommand => new Command.RelayCommandAsync(CommandAccept);

        public ICommand CancelCommand => new Command.RelayCommandAsync(CommandCancel);

        public ICommand RetryCommand => new Command.RelayCommandAsync(CommandRetry);

        #endregion

        public CommandTurnOffViewModel(ITurnOffFacade turnOffFacade)
        {
            this.turnOffFacade = turnOffFacade;
            // The subscription is never removed, so a response can reach an instance that has
            // already been popped.
            turnOffFacade.OnResponseTurnOff += TurnOffFacade_OnResponseTurnOff;
        }

        #region Metodos Privados

        #region Commands

        private async Task CommandAccept()
        {
            try
            {
                ProgressService.ShowProgressDialog("");
                AnalyticsSendEvent(Trace.Click, "CommandAcceptOff");
                // Two pops: one leaves this page and one leaves the location page that led to it.
                await NavigationService.CurrentPage.PopAsync();
                await NavigationService.CurrentPage.PopAsync();
            }
            catch (Exception ex)
            {
                SendException(ex, true);
            }
            finally
            {
                ProgressService.HideProgressDialog();
            }
        }

        private async Task CommandCancel()
        {
            try
            {
                ProgressService.ShowProgressDialog("");
                AnalyticsSendEvent(Trace.Click, "CommandCancelOff");
                IsRunningCommand = false;
                await NavigationService.CurrentPage.PopAsync();
                await NavigationService.CurrentPage.PopAsync();
            }
            catch (Exception ex)
            {
                SendException(ex, true);
            }
            finally
            {
                ProgressService.HideProgressDialog();
            }
        }

        private async Task CommandRetry()
        {
            try
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    AnalyticsSendEvent(Trace.Click, "CommandRetryOff");
                    await ShowProgressDialog();
                    // The retry goes back through the location step with TurnOffVehicleExecute, so
                    // the vehicle is located again before a new turn-off is sent.
                    CommandDto commandDto = new CommandDto(CommandStep.TurnOffVehicleExecute, EventModel, Source);
                    await NavigationService.NavigateTo<CommandLocationViewModel>(commandDto);
                }
                else
                {
                    CommandStep = CommandStep.Unblocked;
                    ToastService.ShortAlert(TranslateService.Get("strOffline"));
                }
            }
            catch (Exception ex)
            {
                SendException(ex, true);
            }
            finally
            {
                HideProgressDialog();
            }
        }

        #endregion

        private async Task ExecuteActionSatellite(SendCommandDto sendCommand)
        {
            var messageRetry = string.Format(TranslateService.Get("strMessageReintentTurnOffSatellite"), sendCommand.CommandResult.InterrogationsAvailable, 30);

            var result = await DialogService.ShowConfirm(messageRetry, TranslateService.Get("strTitleMessageReintentTurnOffSatellite"), "Yes", "No");

            // The satellite resend is refused when the user declines, when no attempts remain, or
            // when the command was cancelled. In each case the step ends as Unblocked.
            if (result && sendCommand.CommandResult.InterrogationsAvailable > 0 && IsRunningCommand)
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    CommandStep = CommandStep.TurnOffVehicle;
                    // Passes false, whereas the first send in ProcessTurnOff passes true.
                    await turnOffFacade.SendTurnOff(User.Security, sendCommand.Model, false);
                    return;
                }
                else
                {
                    CommandStep = CommandStep.Unblocked;
                    ToastService.ShortAlert(TranslateService.Get("strOffline"));
                }
            }
            else
            {
                CommandStep = CommandStep.Unblocked;
            }
            // Reached on every path that sends nothing further, so the command is no longer live.
            IsRunningCommand = false;
        }

        private async Task ProcessTurnOff()
        {
            try
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    AnalyticsSendEvent(Trace.Click, "ProcessTurnOff");
                    IsRunningCommand = true;
                    CommandStep = CommandStep.TurnOffVehicle;
                    await turnOffFacade.SendTurnOff(User.Security, EventModel, true);
                }
                else
                {
                    CommandStep = CommandStep.Unblocked;
                    ToastService.ShortAlert(TranslateService.Get("strOffline"));
                }
            }
            catch (Exception ex)
            {
                SendException(ex, true);
            }
        }

        private async Task RetrySatellite(SendCommandDto sendCommand)
        {
            // A failure that did not come over satellite gets no retry offer.
            if (sendCommand.CommandResult.IsSatellital)
            {
                await ExecuteActionSatellite(sendCommand);
            }
            else
            {
                IsRunningCommand = false;
                CommandStep = CommandStep.Unblocked;
            }
        }

        private async Task TurnOff()
        {
            ServiceCode = EventModel.ServiceCode;
            await ProcessTurnOff();
        }

        #endregion

        #region Eventos

        private async void TurnOffFacade_OnResponseTurnOff(object sender, SendCommandDto e)
        {
            try
            {
                if (e.IsValid)
                {
                    IsRunningCommand = false;
                    CommandStep = CommandStep.TurnOffVehicleExecute;
                }
                else
                {
                    await RetrySatellite(e);
                }
            }
            catch (Exception ex)
            {
                SendException(ex, true);
            }
        }

        #endregion

        public override async Task Initialize(object navigationData)
        {
            if (navigationData != null && navigationData is CommandDto model)
            {
                EventModel = model.Model;
                Source = model.Source;
                // EventModel must be set before this, because TurnOff reads its ServiceCode.
                await TurnOff();
            }
        }
    }
}
