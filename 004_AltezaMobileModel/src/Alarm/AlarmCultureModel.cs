/*
 * Holds one language's title and description for the alarm type given by AlarmTypeId.
 */
namespace Alteza.Mobile.Model.Alarm
{
    public class AlarmCultureModel
    {
        public short Id { get; set; }
        public short AlarmTypeId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Language { get; set; }
    }

}
