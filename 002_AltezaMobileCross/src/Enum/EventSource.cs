namespace Alteza.Mobile.Cross.Enum
{
    /// <summary>
    /// Where a vehicle update came from.
    /// </summary>
    public enum EventSource
    {
        Interrogation
    }
}
