/*
 * Bits 1, 2 and 4 keep every combination distinct, and Default (0) means no control offered.
 */
using System;

namespace Alteza.Mobile.Model.Enumerations
{
    /// <summary>
    /// Map controls offered (one bit each), and the sets offered by each kind of map.
    /// </summary>
    [FlagsAttribute]
    public enum PermissionMap
    {
        Default,

        LoadMap = 1,

        ViewShapes = 2,

        MyLocation = 4,

        /// <summary>
        /// CanTrackVehicles is 7, all three bits. Watch, Monitoring and SPATIAL_ROUTE are 6, so
        /// HasFlag(LoadMap) is false for them and true for CanTrackVehicles.
        /// </summary>
        CanTrackVehicles = LoadMap | ViewShapes | MyLocation,
        Watch = ViewShapes | MyLocation,
        Monitoring = ViewShapes | MyLocation,
        SPATIAL_ROUTE = ViewShapes | MyLocation
    }

}
