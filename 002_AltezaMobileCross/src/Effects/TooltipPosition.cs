namespace Alteza.Mobile.Cross.Effects
{
    /// <summary>
    /// Side of the anchor where the tooltip appears; the Android effect shows Bottom for any value
    /// other than Top, Left and Right.
    /// </summary>
    public enum TooltipPosition
    {
        Bottom,
        Top,
        Left,
        Right
    }
}
