namespace Alteza.Mobile.Cross.Enum
{
    /// <summary>
    /// Navigation parameter: the page appears again and reloads its data.
    /// </summary>
    public enum LoadPage
    {
        OnAppering
    }
}
