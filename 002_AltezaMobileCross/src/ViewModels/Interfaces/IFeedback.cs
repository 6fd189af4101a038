using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.ViewModels.Interfaces
{
    /// <summary>
    /// Implemented by view models that can show the NPS survey popup.
    /// </summary>
    public interface IFeedback
    {
        Task LoadPopupNps();       
    }
}
