namespace Alteza.Mobile.Model.Enumerations
{
    public enum VehicleState
    {
        All,
        NoSignal,
        Stop,
        Off,
        OnMoving,
        InitialPoint,
        EndPoint,
        NoReport
    }
}
