using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Model.SafetyRoute;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Alteza.Mobile.Cross.ViewModels.SafetyRoute
{
    /// <summary>
    /// Step where the user sets the safe word before the driver details.
    /// </summary>
    public class SafetyRouteSafeWordViewModel : ViewModelBase
    {
        #region Atributos

        SafetyRouteModel configuration;
        private bool isEnableSafeWord;
        private bool errorText;

        #endregion

        #region Metodos

        public override Task Initialize(Object navigationData)
        {
            if (navigationData != null)
            {
                var context = navigationData as SafetyRouteModel;

                if (context != null)
                {
                    Configuration = context;
                }
            }

            return Task.CompletedTask;
        }
        public bool ErrorText
        {
            get { return errorText; }
            set { SetPropertyValue(ref errorText, value); }
        }

        public SafetyRouteModel Configuration
        {
            get { return configuration; }
            set { SetPropertyValue(ref configuration, value); }
        }

        public bool IsEnableSafeWord
        {
            get { return isEnableSafeWord; }
            set { SetPropertyValue(ref isEnableSafeWord, value); }
        }
        #endregion

        #region Commands
        public ICommand GoToBackSafetyRouteCommand => new RelayCommandAsync(GoToBackSafetyRouteCmd);
        public ICommand GoToBackSafetyRouteJournyCommand => new RelayCommandAsync(GoToBackSafetyRouteJournyCmd);
        #endregion

        #region private methods

        private async Task GoToBackSafetyRouteCmd()
        {
            await NavigationService.CurrentPage.PopAsync();
        }

        /// <summary>
        /// Moves on only with a safe word of at least 4 characters; a null word counts as too short
        /// and shows the error.
        /// </summary>
        private async Task GoToBackSafetyRouteJournyCmd()
        {

            if (configuration.SafeWord?.Length >= 4)
            {
                await NavigationService.NavigateTo<SafetyRouteJourneyConfigViewModel>(Configuration);
            }
            else
            {
                ErrorText = true;
            }            
        }

        /// <summary>
        /// Sets the flag on the model, not on this view model's IsEnableSafeWord property; reads
        /// the backing field, so Configuration must be set first.
        /// </summary>
        public void ValidateSafeWord()
        {
            if (!string.IsNullOrEmpty(configuration.SafeWord))
            {
                configuration.IsEnableSafeWord = true;
            }
            else
            {
                configuration.IsEnableSafeWord = false;
            }
        } 
        #endregion
    }
}
