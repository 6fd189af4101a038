using Alteza.Mobile.Cross.Controls.ViewModels;
using Alteza.Mobile.Cross.Core.ViewModels.Base;

namespace Alteza.Mobile.Cross.ViewModels
{
    /// <summary>
    /// Settings page that shows the user's contacts in read-only mode.
    /// </summary>
    public class UserContactSettingViewModel : ViewModelBase
    {
        public UserContactListViewModel UserContactListContext { get; set; }

        public UserContactSettingViewModel()
        {
            UserContactListContext = Startup.Resolve<UserContactListViewModel>();
            // Selection is turned off because this list is only for viewing.
            UserContactListContext.EnableSelection = false;
        }
    }
}
