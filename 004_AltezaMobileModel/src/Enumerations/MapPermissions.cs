namespace Alteza.Mobile.Model.Enumerations
{
    /// <summary>
    /// The map screen's names of the PermissionMap controls.
    /// </summary>
    public static class MapPermissions
    {
        public const PermissionMap Refresh = PermissionMap.LoadMap;
        public const PermissionMap LocationCurrent = PermissionMap.MyLocation;
        public const PermissionMap Shape = PermissionMap.ViewShapes;
    }
}
