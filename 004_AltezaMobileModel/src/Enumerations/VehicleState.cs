namespace Alteza.Mobile.Model.Enumerations
{
    /// <summary>
    /// OfflinePartial to INACTIVO are read by the screens but never reported. The names after
    /// them are further names of the states above: the Spanish ones are those the location and
    /// route services report, the others those the screens read.
    /// </summary>
    public enum VehicleState
    {
        All,
        NoSignal,
        Stop,
        Off,
        OnMoving,
        InitialPoint,
        EndPoint,
        NoReport,
        OfflinePartial,
        OfflineLowDuration,
        OfflineHighDuration,
        INACTIVO,
        /// <summary>
        /// Offline, Transmitting and WithoutCommunication all equal NoSignal (1), not
        /// OfflinePartial (8). None equals NoReport (7), so default(VehicleState) is All (0), not
        /// None. Off and OFF differ only in case and share 3.
        /// </summary>
        Todos = All,
        SinSenal = NoSignal,
        SinSenial = NoSignal,
        Offline = NoSignal,
        WithoutCommunication = NoSignal,
        Transmitting = NoSignal,
        Detenido = Stop,
        Parado = Stop,
        Stopped = Stop,
        Apagado = Off,
        OFF = Off,
        Movimiento = OnMoving,
        Movement = OnMoving,
        Moving = OnMoving,
        Start = InitialPoint,
        End = EndPoint,
        NoReporta = NoReport,
        NotReporting = NoReport,
        None = NoReport
    }
}
