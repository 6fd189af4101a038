using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.ViewModels.Interfaces
{
    /// <summary>
    /// Implemented by home tab contents that load on appearing and need a permission check.
    /// </summary>
    interface IHomeContent
    {
        Task OnAppearing();

        /// <summary>
        /// Lets the home screen hide a view the user has no permission to see.
        /// </summary>
        bool HasPermissionView();
    }
}
