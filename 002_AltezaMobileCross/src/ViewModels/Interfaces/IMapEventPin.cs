using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.ViewModels.Interfaces
{
    /// <summary>
    /// Implemented by view models that handle taps on map pins.
    /// </summary>
    interface IMapEventPin
    {
        /// <summary>
        /// The pin is identified only by its label.
        /// </summary>
        Task PinClicked(string label);
    }
}
