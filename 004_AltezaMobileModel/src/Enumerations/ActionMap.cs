namespace Alteza.Mobile.Model.Enumerations
{
    public enum ActionMap : byte
    {
        Pines,

        Polylines,

        PinsGeneric,

        UpdatePines,

        UpdatePin,

        Route,

        PinsAlarmGroup,

        LocatePin
    }

}
