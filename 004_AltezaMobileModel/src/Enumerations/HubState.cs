/*
 * Connection states of a hub link, from Connecting (0) through Reconnected (8), with no aliases.
 */
namespace Alteza.Mobile.Model.Enumerations
{
    public enum HubState
    {
        Connecting,
        Connected,
        Reconnecting,
        Disconnected,
        Closed,
        Received,

        ConnectionSlow,
        Error,
        Reconnected
    }
}
