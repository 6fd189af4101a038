/*
 * Steps a vehicle command can report, numbered by position from Default (0) to Error (22).
 * Inserting a member shifts every later value and every alias that points past it.
 */
namespace Alteza.Mobile.Model.Enumerations
{
    public enum CommandStep
    {
        /// <summary>
        /// Default value
        /// </summary>
        Default,
        /// <summary>
        /// Locating satellite
        /// </summary>
        LocatingSatellite,
        /// <summary>
        /// The location is not available because it has no satellite signal
        /// </summary>
        LocatingSatelliteDenied,
        /// <summary>
        /// The location is being updated
        /// </summary>
        Locating,
        /// <summary>
        /// The location was updated successfully in the database
        /// </summary>
        Located,
        /// <summary>
        /// Location update failed 
        /// </summary>
        Locate,
        /// <summary>
        /// Location not updated in database
        /// </summary>
        NotLocated,
        /// <summary>
        /// The vehicle is on the way of stopping
        /// </summary>
        TurningOff,
        /// <summary>
        /// The vehicle has stopped 
        /// </summary>
        Off,
        /// <summary>
        /// Vehicle not stopped
        /// </summary>
        NotOff,
        /// <summary>
        /// The vehicle is in the process of starting motor  
        /// </summary>
        TurningOn,
        /// <summary>
        /// Vehicle started motor
        /// </summary>
        On,
        /// <summary>
        /// Vehicle do not start motor
        /// </summary>
        NotOn,
        /// <summary>
        /// Without the necessary permissions
        /// </summary>
        Permissions,
        /// <summary>
        /// Command canceled
        /// </summary>
        Canceled,
        /// <summary>
        /// The vehicle is in an unauthorized state to execute the command
        /// </summary>
        NotAllowedState,
        /// <summary>
        /// The vehicle is in an unauthorized speed to execute the command
        /// </summary>
        NotAllowedSpeed,
        /// <summary>
        /// Commands a command screen is opened to run, then the steps it goes through. The names
        /// after Error are further names of the steps above; locating (Interrogate) and the list's
        /// LocationMethod are a BlockVehicle: once located, the page offers to turn the vehicle off.
        /// </summary>
        BlockVehicle,
        /// <summary>
        /// MessageType is 18, Wait 19, FindVehicle 20, RetryService 21 and Error 22.
        /// </summary>
        MessageType,
        Wait,
        FindVehicle,
        RetryService,
        Error,
        /// <summary>
        /// Aliases resolve to numbers: TurnOff is Off (8) and Interrogate is BlockVehicle (17).
        /// These differ from CommandType.TurnOff (2) and CommandType.Interrogate (1), so converting
        /// between the two enums by number gives the wrong member.
        /// </summary>
        TurnOffVehicleExecute = Off,
        TurnOff = Off,
        TurnOnVehicleExecute = On,
        TurnOn = On,
        TurnOffVehicle = TurningOff,
        /// <summary>
        /// Unblocked equals NotOff (9) and Blocked equals NotOn (12). A NotOn step therefore tests
        /// equal to Blocked, and ToString may print either name.
        /// </summary>
        Unblocked = NotOff,
        TurnOnVehicle = TurningOn,
        Blocked = NotOn,
        Interrogate = BlockVehicle,
        LocationMethod = BlockVehicle
    }
}
