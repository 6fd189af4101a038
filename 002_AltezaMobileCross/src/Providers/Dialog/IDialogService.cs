using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Providers.Dialog
{
    /// <summary>
    /// Alerts, confirmations and option lists shown over the current page.
    /// </summary>
    public interface IDialogService
    {
        Task<bool> ShowConfirm(string message, string title, string accept, string cancel);
        void ShowDialog(string message, string title = "", string accept = null);
        Task ShowDialogOptions(string message, string title = "", string accept = "", string cancel = "");
        Task<string> ShowList(string title, string[] options);
    }
}
