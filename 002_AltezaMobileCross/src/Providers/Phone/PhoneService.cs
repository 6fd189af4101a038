using System.Collections.Generic;
using Xamarin.Essentials;
using Device = Xamarin.Forms.Device;

namespace Alteza.Mobile.Cross.Providers.Phone;

public class PhoneService : IPhoneService
{
    public void Dial(string number)
    {
        PhoneDialer.Open(number);
    }

    public string GetOS()
    {
        return DeviceInfo.Platform.ToString();
    }

    public string GetPhoneModel()
    {
        return DeviceInfo.Model.ToString();
    }

    public string GetVersion()
    {
        return AppInfo.VersionString;
    }

    public string GetVersionBuild()
    {
        return AppInfo.BuildString;
    }

    /// <summary>
    /// The browser task is not awaited, so a failure to open is not seen by the caller.
    /// </summary>
    public void OpenUri(string url)
    {
        Browser.OpenAsync(url, BrowserLaunchMode.SystemPreferred);
    }

    /// <summary>
    /// The html flag is never read, and subject and body go into the mailto link without escaping,
    /// so '&amp;' or '?' in them will split the query.
    /// </summary>
    public async void SendEmail(string subject, string body, bool html, string to)
    {
        // Only one recipient is joined, so a comma inside "to" is the only way to reach several
        // addresses.
        var message = new List<string>() { to };
        await Launcher.OpenAsync($"mailto:{string.Join(",", message)}?subject={subject}&body={body}");
    }
}
