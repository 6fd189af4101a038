using Alteza.Mobile.Model.Enumerations;

namespace Alteza.Mobile.Model.Dto
{
    /// <summary>
    /// What the map is asked to show (Action and its Value) and which map controls it offers.
    /// </summary>
    public class MapDto
    {
        public MapDto(ActionMap action, object value = null, PermissionMap Permission = PermissionMap.Default, string label = null)
        {
            Action = action;
            Value = value;
            Permissions = Permission;
            Label = label;
        }

        public ActionMap Action { get; set; }
        public object Value { get; set; }
        public PermissionMap Permissions { get; set; }
        public string IconPin { get; set; }
        public string Label { get; set; }
    }
}
