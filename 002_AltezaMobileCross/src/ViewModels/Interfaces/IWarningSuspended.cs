namespace Alteza.Mobile.Cross.ViewModels.Interfaces
{
    /// <summary>
    /// Implemented by screens that can show a suspension warning.
    /// </summary>
    interface IWarningSuspended
    {
        /// <summary>
        /// Controls whether WarningText is shown.
        /// </summary>
        bool ShowWarning { get; set; }
        string WarningText { get; set; }     
    }
}
