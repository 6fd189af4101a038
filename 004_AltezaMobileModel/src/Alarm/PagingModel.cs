/*
 * Page position: the total number of pages and the current page.
 */
namespace Alteza.Mobile.Model.Alarm
{
    public class PagingModel
    {
        public int TotalPages { get; set; }
        public int CurrentPage { get; set; }
    }
}
