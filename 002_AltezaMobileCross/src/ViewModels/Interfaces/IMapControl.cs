using System;
using Alteza.Mobile.Cross.Controls;

namespace Alteza.Mobile.Cross.ViewModels.Interfaces
{
    /// <summary>
    /// Implemented by view models that own a map control.
    /// </summary>
    public interface IMapControl
    {
        /// <summary>
        /// Raised when the map content needs refreshing.
        /// </summary>
        event EventHandler OnRefresh;

        ExtendedMap Map { get; set; }
    }
}
