using System.Linq;
using System.Threading.Tasks;
using Alteza.Mobile.Cross.Providers.Translate;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Providers.Dialog
{
    /// <summary>
    /// Shows the dialogs with Page.DisplayAlert and DisplayActionSheet on the page that is on top:
    /// the last modal page, else the current page of the main navigation.
    /// </summary>
    public class DialogService : IDialogService
    {
        private readonly ITranslateService translateService;

        public DialogService(ITranslateService translateService)
        {
            this.translateService = translateService;
        }

        private static Page CurrentPage
        {
            get
            {
                var main = Application.Current.MainPage;
                return main.Navigation.ModalStack.LastOrDefault() ?? (main as NavigationPage)?.CurrentPage ?? main;
            }
        }

        public Task<bool> ShowConfirm(string message, string title, string accept, string cancel)
        {
            return CurrentPage.DisplayAlert(title, message, accept, cancel);
        }

        public void ShowDialog(string message, string title = "", string accept = null)
        {
            _ = CurrentPage.DisplayAlert(title, message, accept ?? translateService.Get("strAccept"));
        }

        public Task ShowDialogOptions(string message, string title = "", string accept = "", string cancel = "")
        {
            // With no cancel text the alert has a single button.
            var accepted = string.IsNullOrEmpty(accept) ? translateService.Get("strAccept") : accept;
            return string.IsNullOrEmpty(cancel)
                ? CurrentPage.DisplayAlert(title, message, accepted)
                : CurrentPage.DisplayAlert(title, message, accepted, cancel);
        }

        /// <summary>
        /// Returns the chosen option, or an empty string when the list is dismissed.
        /// </summary>
        public async Task<string> ShowList(string title, string[] options)
        {
            var cancel = translateService.Get("strCancel");
            var result = await CurrentPage.DisplayActionSheet(title, cancel, null, options);
            return result == null || result == cancel ? string.Empty : result;
        }
    }
}
