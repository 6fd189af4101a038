namespace Alteza.Mobile.Cross.Providers.Phone
{
    /// <summary>
    /// Phone functions that the platform project implements.
    /// </summary>
    public interface IPhoneExtendService
    {
        bool CanSend { get; }

        bool Dial(string number);
        void GoToSettings(bool isLocationSettings = false);
        void LaunchMapApp(string address, double latitude, double longitude, string title, string cancel);
    }
}
