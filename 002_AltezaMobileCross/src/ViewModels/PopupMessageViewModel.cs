using Rg.Plugins.Popup.Services;
using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Model.Base;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Alteza.Mobile.Cross.ViewModels
{
    /// <summary>
    /// Popup that shows a MessageModel and closes itself when the user confirms.
    /// </summary>
    public class PopupMessageViewModel : ViewModelBase
    {
        #region Properties
        private MessageModel context;
        public MessageModel Context { get { return context; } set { SetPropertyValue(ref context, value); } }

        public override Task Initialize(object navigationData)
        {
            if(navigationData != null)
            {
                // Any other navigation data is ignored and the previous Context is kept.
                if(navigationData is MessageModel message)
                {
                    Context = message;
                }
            }
            return Task.CompletedTask;
        }

        public ICommand ConfirmCommand => new RelayCommand(ConfirmCmd);
        #endregion

        public void ConfirmCmd()
        {
            // This is not awaited, so the command returns before the popup has closed.
            PopupNavigation.Instance.PopAsync();
        }
    }
}
