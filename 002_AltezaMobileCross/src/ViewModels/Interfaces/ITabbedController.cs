using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.ViewModels.Interfaces
{
    /// <summary>
    /// Implemented by tabbed screens that check user permissions.
    /// </summary>
    interface ITabbedController
    {
        Task ValidatePermissions();
    }
}
