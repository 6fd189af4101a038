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
    /// Sends a turn-on and shows the outcome. There is no satellite retry; a failure simply shows
    /// Blocked.
    /// </summary>
    public class CommandTurnOnViewModel : ViewModelBase
    {
        #region Variables Privadas

        private CommandResultModel commandModel;
        private CommandStep commandStep;
        private EventModel eventModel;
        private bool isRunningCommand;
        private string serviceCode;
        private SourceAction source;

        private readonly ITurnOnFacade turnOnFacade;

        #endregion

        #region Propiedades

        public CommandResultModel CommandModel
        {
            get => commandModel;

            set => SetPropertyValue(ref commandModel, value);
        }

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

        public ICommand AcceptCommand => new Command.RelayCommand(CommandAccept);

        public ICommand CancelCommand => new Command.RelayCommand(CommandCancel);

        public ICommand RetryCommand => new Command.RelayCommand(CommandRetry);

        #endregion

        public CommandTurnOnViewModel(ITurnOnFacade turnOnFacade)
        {
            this.turnOnFacade = turnOnFacade;
            turnOnFacade.OnResponseTurnOn += TurnOnFacade_OnResponseTurnOn;
        }

        public override Task Initialize(object navigationData)
        {
            // Unlike the other screens, there is no type check here: a navigation argument that is
            // null or not a CommandDto throws on the next line.
            var model = navigationData as CommandDto;

            EventModel = model.Model;
            Source = model.Source;

            // Fire-and-forget: Initialize returns before the send completes.
            TurnOn();
            return Task.CompletedTask;
        }

        #region  Metodos Privados
        #region Commands
        private async void CommandAccept()
        {
            try
            {
                ProgressService.ShowProgressDialog("");
                AnalyticsSendEvent(Trace.Click, "CommandAcceptOn");
                await NavigationService.CurrentPage.PopAsync();
                // Two pops: one leaves this page and one leaves the location page beneath it.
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

        private async void CommandCancel()
        {
            try
            {
                ProgressService.ShowProgressDialog("");
                AnalyticsSendEvent(Trace.Click, "CommandCancelOn");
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

        private async void CommandRetry()
        {
            try
            {
                AnalyticsSendEvent(Trace.Click, "CommandRetryOn");
                await ShowProgressDialog();
                // Source is not set here, so the new page receives the default SourceAction.
                CommandDto commandDto = new CommandDto()
                {
                    CommandExecute = CommandStep.TurnOnVehicleExecute,
                    Model = EventModel,
                };
                // Pushes a fresh turn-on page on top of this one, which sends the command again
                // when it is initialized.
                await NavigationService.NavigateTo<CommandTurnOnViewModel>(commandDto);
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

        private async Task ProcessTurnOn()
        {
            try
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    AnalyticsSendEvent(Trace.Click, "ProcessTurnOn");
                    IsRunningCommand = true;
                    CommandStep = CommandStep.TurnOnVehicle;
                    // Always true at this point, since it was set just above.
                    if (IsRunningCommand)
                    {
                        await turnOnFacade.SendTurnOn(User.Security, EventModel);
                    }
                }
                else
                {
                    CommandStep = CommandStep.Blocked;
                    ToastService.ShortAlert(TranslateService.Get("strOffline"));
                }
            }
            catch (Exception ex)
            {
                SendException(ex, true);
            }
        }

        private async void TurnOn()
        {
            ServiceCode = EventModel.ServiceCode;
            await ProcessTurnOn();
        }

        #endregion

        #region Eventos

        /// <summary>
        /// Any response, valid or not, ends the command; there is no retry path.
        /// </summary>
        private void TurnOnFacade_OnResponseTurnOn(object sender, SendCommandDto e)
        {
            if (e.IsValid)
                CommandStep = CommandStep.TurnOnVehicleExecute;
            else
                CommandStep = CommandStep.Blocked;

            IsRunningCommand = false;
        }

        #endregion
    }
}
