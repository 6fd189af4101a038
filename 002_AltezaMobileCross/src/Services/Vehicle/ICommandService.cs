using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Traffic;
using Alteza.Mobile.Model.Vehicle;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Vehicle
{
    /// <summary>
    /// Contract for remote vehicle commands, each sent per service code with the caller's security
    /// data.
    /// </summary>
    public interface ICommandService
    {
        /// <summary>
        /// Commands available to a client within a country.
        /// </summary>
        Task<List<CommandModel>> GetCommands(SecurityModel security, int clientId, int idCountry);
        /// <summary>
        /// Like GetCommands, but also takes the vehicle's route so the list can include
        /// product-based commands.
        /// </summary>
        Task<List<CommandModel>> GetCommandsWithProducts(SecurityModel security, TrafficRouteModel trafficControl, int clientId, int idCountry);
        Task<List<CommandModel>> GetDefaultCommands(SecurityModel security, UserModel user);
        /// <summary>
        /// The Interrogate calls ask the unit for its state over GPRS or satellite, including
        /// before or after a turn-off.
        /// </summary>
        Task<CommandResultModel> InterrogateGprs(SecurityModel security, string serviceCode);
        Task<CommandResultModel> InterrogateSatellite(SecurityModel security, string serviceCode);
        Task<CommandResultModel> InterrogateTurnOffGprs(SecurityModel security, string serviceCode);
        Task<CommandResultModel> InterrogateTurnOffSatellite(SecurityModel security, string serviceCode);
        Task<CommandResultModel> TurnOffGprs(SecurityModel security, string serviceCode);
        Task<CommandResultModel> TurnOffSatellite(SecurityModel security, string serviceCode);
        Task<CommandResultModel> TurnOnGprs(SecurityModel security, string serviceCode);
        Task<CommandResultModel> TurnOnSatellite(SecurityModel security, string serviceCode);
        /// <summary>
        /// The ValidateResponse calls check whether an earlier turn-on or turn-off was answered by
        /// the unit.
        /// </summary>
        Task<CommandResultModel> ValidateResponseTurnOff(SecurityModel security, string serviceCode);
        Task<CommandResultModel> ValidateResponseTurnOn(SecurityModel security, string serviceCode);
    }    
}
