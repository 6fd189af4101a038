namespace Alteza.Mobile.Cross.Providers.Phone
{
    /// <summary>
    /// Device information and the phone's dialer, browser and mail.
    /// </summary>
    public interface IPhoneService
    {
        void Dial(string number);
        string GetOS();
        string GetPhoneModel();
        string GetVersion();
        string GetVersionBuild();
        void OpenUri(string url);
        void SendEmail(string subject, string body, bool html, string to);
    }
}
