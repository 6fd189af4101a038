/*
 * States of a safety route, numbered by position from Active (0) to Deactivated (7).
 */
namespace Alteza.Mobile.Model.Enumerations
{
    public enum SafetyRouteState
    {
        Active,
        OnRoute,
        Finish,
        Init,
        PossibleDetour,
        Detour,
        NoSignal,
        Deactivated
    }
}
