namespace Alteza.Mobile.Cross.Providers.Network
{
    /// <summary>
    /// Internet availability and its changes.
    /// </summary>
    public interface INetworkService
    {
        event NetworkService.OnConnectivityChanged ConnectivityNetworkChanged;

        bool IsNetworkAvailable { get; }
    }
}
