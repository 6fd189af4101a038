using System;

namespace Alteza.Mobile.Model.Enumerations
{
    [FlagsAttribute]
    public enum PermissionMap
    {
        Default,

        LoadMap,

        ViewShapes,

        MyLocation
    }

}
