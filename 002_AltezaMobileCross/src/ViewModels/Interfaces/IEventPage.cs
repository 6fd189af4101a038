using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.ViewModels.Interfaces
{
    /// <summary>
    /// Implemented by pages that load data each time they appear.
    /// </summary>
    interface IEventPage
    {
        Task OnAppering();
    }
}
