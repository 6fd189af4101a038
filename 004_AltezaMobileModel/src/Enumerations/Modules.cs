namespace Alteza.Mobile.Model.Enumerations
{
    public enum Modules
    {
        Alarms
    }

    public enum OriginAlarm
    {
        AlarmsPlatform
    }
}
