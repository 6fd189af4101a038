namespace Alteza.Mobile.Cross.Enum
{
    /// <summary>
    /// Navigation parameter of the vehicle list: reload the data or apply the real-time setting.
    /// </summary>
    public enum Action
    {
        ReloadData,
        RealTime
    }
}
