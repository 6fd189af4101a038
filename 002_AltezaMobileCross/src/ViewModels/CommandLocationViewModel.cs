using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Services.Vehicle;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Vehicle;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Alteza.Mobile.Cross.ViewModels
{
    /// <summary>
    /// Asks the vehicle for its position and, once a valid reply arrives, moves on to the step
    /// named by CommandType. A reply that is not valid may lead to a satellite retry if the user
    /// agrees.
    /// </summary>
    public class CommandLocationViewModel : ViewModelBase
    {
        #region Variables Privadas

        public int timer = 0;
        private int allowedInterrogate;
        private CommandDto commandDto;
        private CommandStep commandStep;
        private CommandStep commandType;
        private EventModel eventModel;
        private int interrogationsAvailable;
        private bool isNavigating;
        private bool isRunningCommand;
        private SendCommandDto sendInterrogationDto;
        private string serviceCode;

        private readonly ISynchronizedService synchronizedService;

        #endregion

        #region Propiedades

        public int AllowedInterrogate
        {
            get => allowedInterrogate;

            set => SetPropertyValue(ref allowedInterrogate, value);
        }

        public CommandDto CommandDto
        {
            get => commandDto;

            set => SetPropertyValue(ref commandDto, value);
        }

        public CommandStep CommandStep
        {
            get => commandStep;

            set => SetPropertyValue(ref commandStep, value);
        }

        public CommandStep CommandType
        {
            get => commandType;

            set => SetPropertyValue(ref commandType, value);
        }

        public EventModel EventModel
        {
            get => eventModel;

            set => SetPropertyValue(ref eventModel, value);
        }

        public bool FinishProcess { get; set; }

        public int InterrogationsAvailable
        {
            get => interrogationsAvailable;

            set => SetPropertyValue(ref interrogationsAvailable, value);
        }

        public bool IsNavigating
        {
            get => isNavigating;

            set => SetPropertyValue(ref isNavigating, value);
        }

        public bool IsRunningCommand
        {
            get => isRunningCommand;

            set => SetPropertyValue(ref isRunningCommand, value);
        }

        public SendCommandDto SendInterrogationDto
        {
            get => sendInterrogationDto;

            set => SetPropertyValue(ref sendInterrogationDto, value);
        }

        public string ServiceCode
        {
            get => serviceCode;

            set => SetPropertyValue(ref serviceCode, value);
        }

        public int Timer
        {
            get => timer;

            set => SetPropertyValue(ref timer, value);
        }

        #endregion

        #region Comandos

        public ICommand AcceptCommand => new Command.RelayCommand(CommandAccept);

        public ICommand CancelCommand => new Command.RelayCommand(CommandCancel);

        public ICommand RetryCommand => new Command.RelayCommand(CommandRetry);

        public ICommand TurnOffCommand => new Command.RelayCommand(CommandTurnOff);

        #endregion

        public CommandLocationViewModel(ISynchronizedService synchronizedService)
        {
            // Caps how many interrogations are allowed; the retry prompt shows it.
            AllowedInterrogate = 30;

            this.synchronizedService = synchronizedService;
            // The handler stays subscribed for the lifetime of the service, so replies can arrive
            // after this page has been popped.
            this.synchronizedService.OnEventUpdate += SynchronizedService_OnEventUpdate;
            // Only replies tagged SourceAction.ExecuteCommand are handled here, so this source
            // must match the one SendInterrogate sends with.
            this.synchronizedService.Init(SourceAction.ExecuteCommand, ViewName);
        }

        public override Task Initialize(object navigationData)
        {
            // Without a CommandDto nothing is loaded and no interrogation is sent, so the page
            // just sits in its default step.
            if (navigationData != null && navigationData is CommandDto model)
            {
                CommandDto = model;
                EventModel = model.Model;
                CommandType = model.CommandExecute;

                LoadData();
            }

            return Task.CompletedTask;
        }

        private void Clear()
        {
            Timer = 0;
        }

        #region Commands

        /// <summary>
        /// Accept and Cancel set Wait before popping, so any late reply finds the page no longer in
        /// a result step.
        /// </summary>
        private async void CommandAccept()
        {
            try
            {
                CommandStep = CommandStep.Wait;
                ProgressService.ShowProgressDialog("");
                AnalyticsSendEvent(Trace.Click, "CommandAccept");
                Clear();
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
                CommandStep = CommandStep.Wait;
                ProgressService.ShowProgressDialog("");
                AnalyticsSendEvent(Trace.Click, "CommandCancel");
                // Writes the field, which raises no property change, so bindings on
                // IsRunningCommand keep their old value.
                isRunningCommand = false;
                Clear();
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

        private void CommandRetry()
        {
            try
            {
                AnalyticsSendEvent(Trace.Click, "CommandRetry");
                // Set before LoadData so that the reply handler and the timer treat the retry as a
                // live command.
                IsRunningCommand = true;
                Clear();
                LoadData();
            }
            catch (Exception ex)
            {
                SendException(ex, true);
            }
        }

        private async void CommandTurnOff()
        {
            if (NetworkService.IsNetworkAvailable)
            {
                AnalyticsSendEvent(Trace.Click, "CommandTurnOff");
                Clear();
                IsNavigating = false;
                // IsNavigating is cleared first so that this screen is no longer marked as moving
                // on while the turn-off page takes over.
                await NavigationService.NavigateTo<CommandTurnOffViewModel>(CommandDto);
            }
            else
            {
                isRunningCommand = false;
                ToastService.ShortAlert(TranslateService.Get("strOffline"));
            }
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Runs after a valid reply. Which step follows depends on CommandType. Any other
        /// CommandType value falls through with no change.
        /// </summary>
        private async void ExecuteAction()
        {
            if (IsRunningCommand)
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    switch (CommandType)
                    {
                        case CommandStep.TurnOffVehicleExecute:
                            CommandStep = CommandStep.FindVehicle;
                            IsNavigating = true;
                            // Counts down before popping back, unless the user leaves or cancels
                            // first.
                            await ProcessTimer();
                            break;

                        // Only the step changes here, with no navigation and no timer.
                        case CommandStep.BlockVehicle:
                            CommandStep = CommandStep.FindVehicle;
                            break;

                        case CommandStep.TurnOnVehicleExecute:
                            await NavigationService.NavigateTo<CommandTurnOnViewModel>(CommandDto);
                            break;
                    }
                }
                else
                {
                    isRunningCommand = false;
                    ToastService.ShortAlert(TranslateService.Get("strOffline"));
                }
            }
            // Always cleared on exit, whichever branch ran. So when the navigation above is
            // awaited, the flag stays true until that navigation completes.
            IsRunningCommand = false;
        }

        private void LoadData()
        {
            if (EventModel != null)
            {
                ServiceCode = EventModel.ServiceCode;
            }

            try
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    SendInterrogate();
                }
                else
                {
                    CommandStep = CommandStep.Error;
                    ToastService.ShortAlert(TranslateService.Get("strOffline"));
                }
            }
            catch (Exception ex)
            {
                SendException(ex, true);
            }
        }

        /// <summary>
        /// A ten-step countdown of one second each, so about 10 s in total. The page pops only if
        /// the command is still running when the count reaches 0. Cancel clears the flag, which
        /// stops the pop, but the loop still keeps ticking until the count ends.
        /// </summary>
        private async Task ProcessTimer()
        {
            if (isRunningCommand)
            {
                Timer = 10;
                while (Timer > 0)
                {
                    await Task.Delay(1000);
                    Timer -= 1;
                    // Reads the field, so a cancel made during the delay is seen here on the final
                    // tick.
                    if (Timer == 0 && isRunningCommand)
                    {
                        Clear();
                        await NavigationService.CurrentPage.PopAsync();
                    }
                }
            }
        }

        private async Task RetrySatellite()
        {
            // Shows Error first. A later branch may replace it with RetryService.
            CommandStep = CommandStep.Error;

            if (SendInterrogationDto.CommandResult.IsSatellital && IsRunningCommand)
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    // The first placeholder is the number of interrogations the server reports as
                    // remaining; the second is the number allowed.
                    var messageRetry = string.Format(TranslateService.Get("strMessageReintentSatellite"), SendInterrogationDto.CommandResult.InterrogationsAvailable, AllowedInterrogate);

                    var result = await DialogService.ShowConfirm(messageRetry, TranslateService.Get("strTitleMessageReintentSatellite"), "Yes", "No");

                    // Declining the prompt and having zero attempts left end the same way, in
                    // Error.
                    if (result && SendInterrogationDto.CommandResult.InterrogationsAvailable > 0)
                    {
                        InterrogationsAvailable = SendInterrogationDto.CommandResult.InterrogationsAvailable;
                        CommandStep = CommandStep.RetryService;
                        // The false argument appears to mark this send as a satellite retry, where
                        // the first attempt in SendInterrogate passes true. Its source is reused
                        // from the reply, so the next reply comes back to this same handler.
                        synchronizedService.InterrogateService.SendInterrogate(User.Security, SendInterrogationDto.Model, false, SendInterrogationDto.Source);
                    }
                    else
                    {
                        CommandStep = CommandStep.Error;
                    }
                }
                else
                {
                    isRunningCommand = false;
                    ToastService.ShortAlert(TranslateService.Get("strOffline"));
                }
            }

            IsRunningCommand = false;
        }

        private void SendInterrogate()
        {
            if (NetworkService.IsNetworkAvailable)
            {
                IsRunningCommand = true;
                CommandStep = CommandStep.Wait;
                synchronizedService.InterrogateService.SendInterrogate(User.Security, EventModel, true, SourceAction.ExecuteCommand);
            }
            else
            {
                CommandStep = CommandStep.Error;
                ToastService.ShortAlert(TranslateService.Get("strOffline"));
            }
        }

        #endregion

        #region Eventos

        private async void SynchronizedService_OnEventUpdate(object sender, EventUpdate e)
        {
            try
            {
                if (e.CommandResponse.Source == SourceAction.ExecuteCommand)
                {
                    if (!IsRunningCommand && CommandStep != CommandStep.RetryService)
                    {
                        return;
                    }

                    SendInterrogationDto = e.CommandResponse;
                    // Set before branching because both ExecuteAction and RetrySatellite read
                    // IsRunningCommand. If it were false, both would do nothing.
                    IsRunningCommand = true;

                    if (SendInterrogationDto.IsValid)
                    {
                        ExecuteAction();
                    }
                    else
                    {
                        await RetrySatellite();
                    }
                }
            }
            catch (Exception ex)
            {
                SendException(ex, true);
            }
        }

        #endregion
    }
}
