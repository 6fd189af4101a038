namespace Alteza.Mobile.Model.Enumerations
{
    public enum SourceAction : byte
    {
        Default,
        ListVehicles,
        LocationPage,
        DetailVehicle,
        MapLocation,
        Map

    }
}
