namespace Alteza.Mobile.Cross.Providers.Toast
{
    /// <summary>
    /// Short messages that the platform shows over the screen for a while.
    /// </summary>
    public interface IToastService
    {
        void LongAlert(string message);
        void ShortAlert(string message);
    }
}
