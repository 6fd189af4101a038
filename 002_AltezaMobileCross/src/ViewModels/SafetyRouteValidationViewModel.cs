using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;

namespace Alteza.Mobile.Cross.ViewModels
{
    /// <summary>
    /// Popup that records whether the user is interested, then closes with a thank-you dialog.
    /// </summary>
    public class SafetyRouteValidationViewModel : ViewModelBase
    {
        #region command
        public ICommand InterestedCommand => new RelayCommandAsync(InterestedCmd);

        public async Task InterestedCmd()
        {
            try
            {
                AnalyticsSendEvent(Alteza.Mobile.Cross.Enum.Trace.Contact, "InterestedUser");
                await CloseView();
            }
            catch (Exception e)
            {
                SendException(e);
            }
        }

        public ICommand NotInterestedCommand => new RelayCommandAsync(NotInterestedCmd);

        public async Task NotInterestedCmd()
        {
            try
            {
                AnalyticsSendEvent(Alteza.Mobile.Cross.Enum.Trace.Contact, "NotInterestedUser");
                await CloseView();
            }
            catch (Exception e)
            {
                SendException(e);
            }
        }
        #endregion

        #region private
        /// <summary>
        /// The popup is removed before the thank-you dialog, so the dialog is not shown on top of
        /// it.
        /// </summary>
        private async Task CloseView()
        {
            await PopupNavigation.Instance.PopAsync();
            DialogService.ShowDialog(TranslateService.Get("strThanksMsg"), TranslateService.Get("strThanks"));
        }
        #endregion
    }
}
