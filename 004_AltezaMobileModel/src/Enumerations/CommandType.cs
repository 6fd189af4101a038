/*
 * Command kinds: Default 0, Interrogate 1, TurnOff 2, TurnOn 3.
 */
namespace Alteza.Mobile.Model.Enumerations
{
    public enum CommandType
    {
        Default,
        Interrogate,
        TurnOff,
        TurnOn
    }
}
