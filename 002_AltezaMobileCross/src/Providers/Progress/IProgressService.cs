namespace Alteza.Mobile.Cross.Providers.Progress
{
    /// <summary>
    /// A modal loading indicator with a message.
    /// </summary>
    public interface IProgressService
    {
        void HideProgressDialog(bool animated = true);
        void ShowProgressDialog(string message);
    }
}
