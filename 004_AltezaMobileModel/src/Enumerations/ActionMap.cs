/*
 * Names map actions as byte values 0 to 7, in order from Pines. Every name after LocatePin is an
 * alias sharing one of those values.
 */
namespace Alteza.Mobile.Model.Enumerations
{
    /// <summary>
    /// The names after LocatePin are those the map screen and its callers use for the same
    /// actions.
    /// </summary>
    public enum ActionMap : byte
    {
        Pines,

        Polylines,

        PinsGeneric,

        UpdatePines,

        UpdatePin,

        Route,

        PinsAlarmGroup,

        LocatePin,

        /// <summary>
        /// Aliases compare equal to their targets. MapAll, None and Standard all equal Pines (0),
        /// which is also default(ActionMap). A switch cannot list two names of one value as
        /// separate cases, and ToString on a shared value may print any of its names.
        /// </summary>
        MapAll = Pines,
        None = Pines,
        Standard = Pines,
        MapPolyline = Polylines,
        DRAW_POLYLINE = Polylines,
        MapPins = PinsGeneric,
        ADD_PIN = PinsGeneric,
        MapPinSingle = UpdatePines,
        MapPinSingleById = UpdatePin,
        Update = UpdatePin,
        UpdateItem = UpdatePin,
        MapReportPolyline = Route,
        RouteDetail = Route,
        MapAlarm = PinsAlarmGroup,
        View = PinsAlarmGroup,
        MapEditable = LocatePin,
        SMART = LocatePin
    }

}
