using System;

namespace Alteza.Mobile.Cross.Providers.Snack
{
    /// <summary>
    /// A message at the bottom of the screen, optionally with an action.
    /// </summary>
    public interface ISnackBarService
    {
        void Show(string message);
        void ShowAction(string message, string plate, string actionMessage, Action<string> callback);
        void ShowAction(string message, string plate, string actionMessage, Action<string> callback, double duration);
    }
}
