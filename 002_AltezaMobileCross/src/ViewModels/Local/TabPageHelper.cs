namespace Alteza.Mobile.Cross.ViewModels.Local
{
    using System;
    using Xamarin.Forms;

    /// <summary>
    /// Describes a tab page, its position and whether the user may open it.
    /// </summary>
    internal class TabPageHelper
    {
        public bool HasPermissions { get; set; }

        public int Index { get; set; }

        public Page Page { get; set; }
    }
}
