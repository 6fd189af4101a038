using Xamarin.Essentials;

namespace Alteza.Mobile.Cross.Providers.Network;

public class NetworkService : INetworkService
{
    public NetworkService()
    {
        Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
    }

    /// <summary>
    /// Forwards Xamarin.Essentials connectivity changes; the static subscription lasts until
    /// StopListening is called.
    /// </summary>
    public event OnConnectivityChanged ConnectivityNetworkChanged;

    public delegate void OnConnectivityChanged(object sender, ConnectivityChangedEventArgs e);

    /// <summary>
    /// True only for full Internet access; local-only, constrained and unknown access all count as
    /// offline.
    /// </summary>
    public bool IsNetworkAvailable
    {
        get
        {
            var connected = false;

            var accessType = Connectivity.NetworkAccess;

            if (accessType == NetworkAccess.Internet)
            {
                connected = true;
            }
            else
            {
                connected = false;
            }

            return connected;
        }
    }

    public void StopListening()
    {
        Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
    }

    private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
    {
        ConnectivityNetworkChanged?.Invoke(sender, e);
    }
}
