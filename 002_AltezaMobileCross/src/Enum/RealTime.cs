namespace Alteza.Mobile.Cross.Enum
{
    /// <summary>
    /// Connects to or disconnects from the real-time hub.
    /// </summary>
    public enum RealTime
    {
        Register,
        Disconnect
    }
}
