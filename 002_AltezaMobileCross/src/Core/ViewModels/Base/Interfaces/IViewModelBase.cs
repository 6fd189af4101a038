using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Core.ViewModels.Base.Interfaces
{
    /// <summary>
    /// A view model that receives the navigation parameter when its page is shown.
    /// </summary>
    public interface IViewModelBase
    {
        Task Initialize(object navigationData);
    }
}
