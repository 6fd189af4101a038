/*
 * Route progress states: Start 0, Stop 1, End 2.
 */
namespace Alteza.Mobile.Model.Enumerations
{
    public enum RouteState
    {
        Start,
        Stop,
        End
    }
}
