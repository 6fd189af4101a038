/*
 * Declares the configuration that Settings fills: service addresses, invoice path text, push
 * notification data, a KeyWarning list and two real-time hub addresses. Every member is settable
 * through the interface.
 */
using Alteza.Mobile.Model.Configuration;

namespace Alteza.Mobile.Model.Configuration
{
    public interface ISettings
    {
        Services Services { get; set; }
        WordText WordText { get; set; }
        PushNotification PushNotification { get; set; }
        string[] KeyWarning { get; set; }
        string RealTimeHub { get; set; }
        string RealTimeAlarmHub { get; set; }
    }
}
