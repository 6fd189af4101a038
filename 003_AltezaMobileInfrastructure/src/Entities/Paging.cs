namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Paging position: the current page out of the total number of pages.
    /// </summary>
    public class Paging
    {
        public int TotalPages { get; set; }
        public int CurrentPage { get; set; }
    }
}
