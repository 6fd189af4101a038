using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Vehicle;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.Command
{
    /// <summary>
    /// Vehicle commands, split into GPRS and satellite variants for turning on, turning off and
    /// interrogating.
    /// </summary>
    public interface ICommandRepository
    {
        /// <summary>
        /// Interrogate gprs.
        /// </summary>                
        /// <param name="security">Security compound object by username and hash.</param>
        /// <param name="serviceCode">Vehicle or device licence plate or identifier</param>
        /// <returns>Command result model</returns>
        Task<CommandResultModel> InterrogateGprs(SecurityModel security, string serviceCode);

        /// <summary>
        /// Interrogate gprs turn off.
        /// </summary>                
        /// <param name="security">Security compound object by username and hash.</param>
        /// <param name="serviceCode">Vehicle or device licence plate or identifier</param>
        /// <returns>Command result model</returns>
        Task<CommandResultModel> InterrogateGprsTurnOff(SecurityModel security, string serviceCode);

        /// <summary>
        /// Interrogate the satellite
        /// </summary>
        /// <param name="security">Security compound object by username and hash.</param>
        /// <param name="serviceCode">Vehicle or device licence plate or identifier</param>
        /// <returns>Command result model</returns>
        Task<CommandResultModel> InterrogateSatellite(SecurityModel security, string serviceCode);

        /// <summary>
        /// Interrogate the satellite turn off
        /// </summary>
        /// <param name="security">Security compound object by username and hash.</param>
        /// <param name="serviceCode">Vehicle or device licence plate or identifier</param>
        /// <returns>Command result model</returns>
        Task<CommandResultModel> InterrogateSatelliteTurnOff(SecurityModel security, string serviceCode);

        /// <summary>
        /// Turn off the device with the plan of gprs.
        /// </summary>
        /// <param name="token">Token</param>
        /// <param name="serviceCode">Vehicle or device licence plate or identifier</param>
        /// <returns>Command result model</returns>
        Task<CommandResultModel> TurnOffGprs(string token, string serviceCode);

        /// <summary>
        /// Turn off the device with the plan of satellite
        /// </summary>
        /// <param name="security">Security compound object by username and hash.</param>
        /// <param name="serviceCode">Vehicle or device licence plate or identifier</param>
        /// <returns>Command result model</returns>
        Task<CommandResultModel> TurnOffSatellite(SecurityModel security, string serviceCode);

        /// <summary>
        /// Turn on the device with the plan of satellite
        /// </summary>
        /// <param name="security">Security compound object by username and hash.</param>
        /// <param name="serviceCode">Vehicle or device licence plate or identifier</param>
        /// <returns>Command result model</returns>
        Task<CommandResultModel> TurnOnSatellite(SecurityModel security, string serviceCode);

        /// <summary>
        /// Turn on the device with the plan of gprs.
        /// </summary>
        /// <param name="security">Security compound object by username and hash.</param>
        /// <param name="serviceCode">Vehicle or device licence plate or identifier</param>
        /// <returns>Command result model</returns>
        Task<CommandResultModel> TurnOnGprs(SecurityModel security, string serviceCode);

        /// <summary>
        /// Validate response of the request for turn off the vehicle.
        /// </summary>
        /// <param name="security">Security compound object by username and hash.</param>
        /// <param name="serviceCode">Vehicle or device licence plate or identifier</param>
        /// <returns>Command result model</returns>
        Task<CommandResultModel> ValidateResponseTurnOff(SecurityModel security, string serviceCode);

        /// <summary>
        /// Validate response of the request for turn on the vehicle.
        /// </summary>
        /// <param name="security">Security compound object by username and hash.</param>
        /// <param name="serviceCode">Vehicle or device licence plate or identifier</param>
        /// <returns>Command result model</returns>
        Task<CommandResultModel> ValidateResponseTurnOn(SecurityModel security, string serviceCode);

        /// <summary>
        /// Apply metrics.
        /// </summary>
        /// <param name="security">Security object</param>
        /// <param name="metricdto">Metric dto</param>
        void ApplyMetrics(SecurityModel security, ApplyMetricsRequest metricdto);
    }
}
