namespace Alteza.Mobile.Model.User
{
    /// <summary>
    /// Alarm permissions of a user.
    /// </summary>
    public class UserPermissionModel
    {
        public bool AttendAlarm { get; set; }
        public bool ViewAlarm { get; set; }
        public string BusinessName { get; set; }
    }
}
