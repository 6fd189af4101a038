/*
 * Alarm, Monitoring and Alarms all equal 0. OriginAlarm's single member is also its default value.
 */
namespace Alteza.Mobile.Model.Enumerations
{
    public enum Modules
    {
        Alarms,
        Application,
        Alarm = Alarms,
        Monitoring = Alarms
    }

    public enum OriginAlarm
    {
        AlarmsPlatform
    }
}
