using Alteza.Mobile.Cross.Providers.Phone;
using Alteza.Mobile.Cross.Providers.Translate;
using Alteza.Mobile.Cross.Services.Feature;
using Alteza.Mobile.Cross.Services.Tracing;
using Alteza.Mobile.Infrastructure.Repositories.Command;
using Alteza.Mobile.Infrastructure.Repositories.TrafficControl;
using Alteza.Mobile.Model.Feature;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Vehicle;
using Alteza.Mobile.Model.Traffic;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using System.Linq;

namespace Alteza.Mobile.Cross.Services.Vehicle
{
    /// <summary>
    /// Builds the command list a user may send to a vehicle and forwards each command call to the
    /// command repository.
    /// </summary>
    public class CommandService: ICommandService
    {
        readonly ICommandRepository commandRepository;
        readonly ITrafficControlRepository trafficControlRepository;
        readonly ITranslateService translateService;
        readonly ITraceService traceService;
        readonly IPhoneService phoneService;
        readonly IFeatureService featureService;

        public CommandService(
            ITrafficControlRepository trafficControlRepository,
            ICommandRepository commandRepository,
            IFeatureService featureService)
        {
            this.translateService = Startup.Resolve<ITranslateService>();
            this.trafficControlRepository = trafficControlRepository;
            this.commandRepository = commandRepository;
            this.traceService = Startup.Resolve<ITraceService>();
            this.phoneService = Startup.Resolve<IPhoneService>();
            this.featureService = featureService;
        }

        /// <summary>
        /// A default command survives only if the product features for this country and role list
        /// name its key and have it enabled. If no feature matches, the result is an empty list,
        /// and the role filter and route commands are skipped too.
        /// </summary>
        public async Task<List<CommandModel>> GetCommands(SecurityModel security, int clientId, int countryId)
        {
            var commands = await GetDefaultCommands();
            var commandsFeatures = new List<CommandModel>();

            // The roles are joined with commas into one string, so the feature lookup gets every
            // role at once.
            var featureProducts = await featureService.GetFeaturesProducts(countryId, ProductEcosystem.Sat24, security.Roles == null ? string.Empty : string.Join(",", security.Roles));

            if (featureProducts != null && featureProducts.Features.Any())
            {
                foreach (var feature in featureProducts.Features)
                {
                    // Keys are compared ignoring case, so a feature key "ON" still matches the
                    // command key "on".
                    var commandInFeatures = commands.FirstOrDefault(x => x.Key.Equals(feature.Key, StringComparison.InvariantCultureIgnoreCase));
                    if (commandInFeatures != null && feature.Enable)
                    {
                        commandsFeatures.Add(commandInFeatures);
                    }
                }
            }
            
            if (commandsFeatures.Any())
            { 
                // This runs before the route commands are appended, so it only ever sees
                // Interrogate, On and Off.
                FilterCommandsByRol(commandsFeatures, security);
                var commandsTraffics = await GetCommandsTraffic(security, clientId);
                commandsFeatures.AddRange(commandsTraffics.ToArray());
            }

            return commandsFeatures;
        }

        /// <summary>
        /// Returns null when GetCommands returns null. Otherwise it drops AssignedRoute while a
        /// route state is set and drops FinishRoute while none is set, so at most one of the two is
        /// offered.
        /// </summary>
        public async Task<List<CommandModel>> GetCommandsWithProducts(SecurityModel security, TrafficRouteModel trafficControl, int clientId, int countryId)
        {
            List<CommandModel> filter = null;
            var comamnds = await GetCommands(security, clientId, countryId);
            if (comamnds != null)
            {
                // The lambda changes IsEnable on the shared CommandModel instances, not on copies.
                // It runs only when the Where below enumerates the sequence.
                var select = comamnds.Select(x =>
                {
                    if (trafficControl != null && !string.IsNullOrEmpty(trafficControl.StateRoute) && x.Type == CommandModel.CommandType.AssignedRoute)
                    {
                        x.IsEnable = false;
                    }

                    if (trafficControl == null || string.IsNullOrEmpty(trafficControl.StateRoute))
                    {
                        if (x.Type == CommandModel.CommandType.FinishRoute)
                        {
                            x.IsEnable = false;
                        }
                    }

                    return x;

                });

                filter = select.Where(c => c.IsEnable).ToList();
            }

            return filter;
        }

        /// <summary>
        /// Same feature and role filtering as GetCommands, and then only enabled commands are kept.
        /// The "commands?" guard means a null list gives null.
        /// </summary>
        public async Task<List<CommandModel>> GetDefaultCommands(SecurityModel security, UserModel user)
        {
            List<CommandModel> commands = null;
            commands = await GetCommands(security, user.CustomerId, user.CountryId);
            // GetCommands has already applied this role filter, so this second pass changes
            // nothing.
            FilterCommandsByRol(commands, security);
            return commands?.Where(x => x.IsEnable).ToList();
        }

        public async Task<CommandResultModel> InterrogateGprs(SecurityModel security, string serviceCode)
        {
            return await commandRepository.InterrogateGprs(security, serviceCode);
        }

        public async Task<CommandResultModel> InterrogateSatellite(SecurityModel security, string serviceCode)
        {
            return await commandRepository.InterrogateSatellite(security, serviceCode);
        }

        public async Task<CommandResultModel> InterrogateTurnOffGprs(SecurityModel security, string serviceCode)
        {
            return await commandRepository.InterrogateGprsTurnOff(security, serviceCode);
        }

        public async Task<CommandResultModel> InterrogateTurnOffSatellite(SecurityModel security, string serviceCode)
        {
            return await commandRepository.InterrogateSatelliteTurnOff(security, serviceCode);
        }

        /// <summary>
        /// Turning off over GPRS needs an interrogation token first. If the interrogation fails, an
        /// empty result is returned that still carries the interrogation's IsSatellital flag and
        /// the interrogations left, which the satellite retry offers.
        /// </summary>
        public async Task<CommandResultModel> TurnOffGprs(SecurityModel security, string serviceCode)
        {
            var commandResult = new CommandResultModel();

            var resultInterrogate = await InterrogateTurnOffGprs(security, serviceCode);
            // The fixed two-second wait happens even when the interrogation failed.
            await Task.Delay(2000);

            if (resultInterrogate.State)
            {
                commandResult = await commandRepository.TurnOffGprs(resultInterrogate.Token, serviceCode);
            }

            commandResult.IsSatellital = resultInterrogate.IsSatellital;
            commandResult.InterrogationsAvailable = resultInterrogate.InterrogationsAvailable;

            return commandResult;
        }

        /// <summary>
        /// The satellite turn-off is sent only after a successful turn-off interrogation. Unlike
        /// GPRS, it reuses the security model, not a token, and a failed interrogation yields a
        /// blank result.
        /// </summary>
        public async Task<CommandResultModel> TurnOffSatellite(SecurityModel security, string serviceCode)
        {
            var commandResult = new CommandResultModel();

            var resultInterrogate = await InterrogateTurnOffSatellite(security, serviceCode);

            if (resultInterrogate.State)
            {
                commandResult = await commandRepository.TurnOffSatellite(security, serviceCode);
            }

            return commandResult;
        }

        public async Task<CommandResultModel> TurnOnGprs(SecurityModel security, string serviceCode)
        {
            return await commandRepository.TurnOnGprs(security, serviceCode);
        }

        public async Task<CommandResultModel> TurnOnSatellite(SecurityModel security, string serviceCode)
        {
            return await commandRepository.TurnOnSatellite(security, serviceCode);
        }

        public async Task<CommandResultModel> ValidateResponseTurnOff(SecurityModel security, string serviceCode)
        {
            return await commandRepository.ValidateResponseTurnOff(security, serviceCode);
        }

        public async Task<CommandResultModel> ValidateResponseTurnOn(SecurityModel security, string serviceCode)
        {
            return await commandRepository.ValidateResponseTurnOn(security, serviceCode);
        }

        /// <summary>
        /// This only ever sets IsEnable to true and never clears it. Off needs role
        /// operadorComandos or auxiliarComandos. On needs operadorComandos. Interrogate keeps its
        /// default value. A null or empty role list leaves every command unchanged.
        /// </summary>
        private void FilterCommandsByRol(List<CommandModel> commands, SecurityModel security)
        {
            var commandOn = commands.FirstOrDefault(s => s.Type == CommandModel.CommandType.On);
            var commandOff = commands.FirstOrDefault(s => s.Type == CommandModel.CommandType.Off);
            var interrogate = commands.FirstOrDefault(s => s.Type == CommandModel.CommandType.Interrogate);
            var rol = (security.Roles != null && security.Roles.Any()) ? security.Roles : null;
            if (rol != null)
            {
                if (commandOff != null && rol.Contains("operadorComandos"))
                {
                    commandOff.IsEnable = true;
                }
                else if(commandOff!= null && rol.Contains("auxiliarComandos"))
                {
                    commandOff.IsEnable = true;
                }

                if (commandOn != null && rol.Contains("operadorComandos"))
                {
                    commandOn.IsEnable = true;
                }
            }
        }

        /// <summary>
        /// The route commands (orders 4 to 6) are added only when the customer has the beta
        /// feature. If the check throws, the exception is traced and no route commands are added.
        /// </summary>
        private async Task<List<CommandModel>> GetCommandsTraffic(SecurityModel security, int customerId)
        {
            var commands = new List<CommandModel>();
            var response = false;

            try
            {
                response = await trafficControlRepository.IsBetaNewFeature(security, customerId);
            }
            catch (Exception ex)
            {
                // The exception is swallowed, so a failing traffic service hides the route
                // commands without failing the whole command list.
                traceService.SendException(ex, security.UserName, string.Empty, phoneService);
            }

            if (response)
            {
                commands.Add(new CommandModel()
                {
                    Type = CommandModel.CommandType.AssignedRoute,
                    Description = translateService.Get("strAssignRoute"),
                    Order = 4,
                    IsEnable = response
                });

                commands.Add(new CommandModel()
                {
                    Type = CommandModel.CommandType.FinishRoute,
                    Description = translateService.Get("strFinishRoute"),
                    Order = 5,
                    IsEnable = response
                });

                commands.Add(new CommandModel()
                {
                    Type = CommandModel.CommandType.RouteHistory,
                    Description = translateService.Get("strRouteHistory"),
                    Order = 6,
                    IsEnable = response
                });
            }

            return commands;
        }

        /// <summary>
        /// Interrogate starts enabled. On and Off start with IsEnable at its default and rely on
        /// FilterCommandsByRol to turn them on. The Key values must match the feature keys,
        /// ignoring case.
        /// </summary>
        private Task<List<CommandModel>> GetDefaultCommands()
        {
            return Task.FromResult(new List<CommandModel>
            {
                new CommandModel
                {
                    Type = CommandModel.CommandType.Interrogate,
                    Description = translateService.Get("strInterrogate"),
                    Order = 1,
                    Key = "Interrogate",
                    IsEnable=true
                },
                new CommandModel
                {
                    Type = CommandModel.CommandType.On,
                    Description = translateService.Get("strTurnOn"),
                    Order = 2,
                    Key = "on"
                },
                new CommandModel
                {
                    Type = CommandModel.CommandType.Off,
                    Description = translateService.Get("strTurnOff"),
                    Order = 3,
                    Key = "off"
                }
            });
        }
    }
}
