/*
 * Polyline kinds: Route 0, also named Complete and SINGLELINE, and RoutePart 1, also named Part.
 */
namespace Alteza.Mobile.Model.Enumerations
{
    public enum TypePolyline : byte
    {
        Route,
        RoutePart,
        Complete = Route,
        SINGLELINE = Route,
        Part = RoutePart
    }
}
