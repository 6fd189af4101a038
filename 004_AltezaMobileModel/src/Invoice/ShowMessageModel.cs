using System;

namespace Alteza.Mobile.Model.Invoice
{
    /// <summary>
    /// Which message type to show and whether it is visible.
    /// </summary>
    public class ShowMessageModel
    {
        public string Type { get; set; }
        public bool IsVisible { get; set; }
    }
}
