/*
 * Byte values 0 to 9 identify the screen behind a sync request. The names after NotClassified are
 * aliases.
 */
namespace Alteza.Mobile.Model.Enumerations
{
    public enum SourceAction : byte
    {
        Default,
        ListVehicles,
        LocationPage,
        DetailVehicle,
        MapLocation,
        Map,

        /// <summary>
        /// How the vehicle sync treats live updates and command replies for the screen on show;
        /// each screen's own name stands for one of these. The command page (ExecuteCommand) has a
        /// value no other screen uses, so the detail's replies don't reach it nor its the detail;
        /// it reads its answer once the unit's wait time is over.
        /// </summary>
        Safety,
        Events,
        Home,
        NotClassified,
        /// <summary>
        /// HomeContent and Location equal Events (7), ExecuteCommand equals Home (8), and
        /// ViewDetail and Satellite equal NotClassified (9). Comparisons therefore cannot tell an
        /// alias from its target.
        /// </summary>
        HomeContent = Events,
        Location = Events,
        ViewDetail = NotClassified,
        Satellite = NotClassified,
        ExecuteCommand = Home
    }
}
