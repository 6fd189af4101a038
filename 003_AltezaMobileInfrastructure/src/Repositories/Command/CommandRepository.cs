/*
 * Sends remote vehicle commands (turn on, turn off and interrogate, over GPRS or satellite) and
 * their validation checks as HTTP GET calls to a command service whose base URL is built once in
 * the constructor from settings. Each method builds an Authorization header from the caller's JWT,
 * appends an endpoint path plus the service code as the "placa" query parameter, and calls
 * HttpService.Get with its own timeout. When a response is flagged IsException, its stored
 * exception is rethrown. Otherwise most methods pass the payload through
 * MapperCommand.ConvertModelToCommandModel, substituting an empty response object when it is null.
 * ApplyMetrics posts a metrics request instead of querying.
 */
using Flurl;
using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Infrastructure.Exceptions;
using Alteza.Mobile.Infrastructure.Mappers;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Vehicle;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.Command
{
    /// <summary>
    /// Stateless apart from the base URL, so one instance can serve every command call.
    /// </summary>
    public class CommandRepository : ICommandRepository
    {
        /// <summary>
        /// Base of every endpoint path used below; it is set only in the constructor.
        /// </summary>
        private readonly string urlCommand;

        public CommandRepository(ISettings settings)
        {
            // The configured Services.Command value passes through HttpService.UrlServiceFormatter
            // before storage, and each method then appends "/" plus its path.
            urlCommand = HttpService.UrlServiceFormatter(settings.Services.Command);
        }


        /// <summary>
        /// Api Encender Remoto
        /// </summary>
        /// <param name="security"></param>
        /// <param name="serviceCode"></param>
        /// <returns></returns>
        public Task<CommandResultModel> TurnOnGprs(SecurityModel security, string serviceCode)
        {
            // A null token becomes an empty string, so the dictionary never holds a null value,
            // but the header is still sent.
            Dictionary<string, string> headers = new Dictionary<string, string>
            {
                { "Authorization", security.TokenJwt ?? "" }
            };
            // Blocking on Result means the request has already finished when the returned Task is
            // created. For serviceCode "ABC123" the URL is
            // {urlCommand}/Encendido/EncenderGPRS?placa=ABC123, with up to 60 seconds allowed.
            RestHttpResponse<TurnOnResponse> response = HttpService.Get<TurnOnResponse>($"{urlCommand}/Encendido/EncenderGPRS?placa={serviceCode}", headers, TimeSpan.FromSeconds(60)).Result;
            if (response.IsException)
            {
                // Failures captured by HttpService surface to the caller as exceptions rather than
                // as a result model.
                throw response.Exception;
            }

            // A null payload is replaced by a new TurnOnResponse, so the mapper always receives an
            // object.
            return Task.FromResult(MapperCommand.ConvertModelToCommandModel(response.Data ?? new TurnOnResponse()));
        }

        /// <summary>
        /// Queries "Encendido/ValidarRespuesta" for the same plate used by the turn-on commands.
        /// </summary>
        public Task<CommandResultModel> ValidateResponseTurnOn(SecurityModel security, string serviceCode)
        {
            Dictionary<string, string> headers = new Dictionary<string, string>
            {
                { "Authorization", security.TokenJwt ?? "" }
            };

            // Uses a 5-second timeout, where the command calls allow 60 seconds.
            RestHttpResponse<CommandValidateResponse> response = HttpService.Get<CommandValidateResponse>($"{urlCommand}/Encendido/ValidarRespuesta?placa={serviceCode}", headers, TimeSpan.FromSeconds(5)).Result;

            if (response.IsException)
            {
                throw response.Exception;
            }
            return Task.FromResult(MapperCommand.ConvertModelToCommandModel(response.Data ?? new CommandValidateResponse()));
        }

        /// <summary>
        /// Api Apagado Remoto
        /// </summary>
        /// <param name="token"></param>
        /// <param name="serviceCode"></param>
        /// <returns></returns>
        public async Task<CommandResultModel> TurnOffGprs(string token, string serviceCode)
        {
            Dictionary<string, string> headers = new Dictionary<string, string>
            {
                { "Authorization", token ?? "" }
            };
            RestHttpResponse<TurnOffResponse> response = await HttpService.Get<TurnOffResponse>($"{urlCommand}/Apagado/ApagarGPRS?placa={serviceCode}", headers, TimeSpan.FromSeconds(60));
            if (response.IsException)
            {
                throw response.Exception;
            }

            // response.Data is handed to the mapper as it arrives, with no empty-object
            // substitution.
            return MapperCommand.ConvertModelToCommandModel(response.Data);
        }

        /// <summary>
        /// Same request shape as ValidateResponseTurnOn, but against the "Apagado" path.
        /// </summary>
        public Task<CommandResultModel> ValidateResponseTurnOff(SecurityModel security, string serviceCode)
        {
            Dictionary<string, string> header = new Dictionary<string, string>
            {
                { "Authorization", security.TokenJwt ?? "" }
            };

            RestHttpResponse<CommandValidateResponse> response = HttpService.Get<CommandValidateResponse>($"{urlCommand}/Apagado/ValidarRespuesta?placa={serviceCode}", header, TimeSpan.FromSeconds(5)).Result;

            if (response.IsException)
            {
                throw response.Exception;
            }
            return Task.FromResult(MapperCommand.ConvertModelToCommandModel(response.Data ?? new CommandValidateResponse()));
        }

        /// <summary>
        /// Interrogation calls share one response type, InterrogateResponse, and differ only in the
        /// endpoint path.
        /// </summary>
        public Task<CommandResultModel> InterrogateGprs(SecurityModel security, string serviceCode)
        {
            Dictionary<string, string> headers = new Dictionary<string, string>
            {
                { "Authorization", security.TokenJwt ?? "" }
            };

            RestHttpResponse<InterrogateResponse> response = HttpService.Get<InterrogateResponse>($"{urlCommand}/Interrogado/InterrogarGprs?placa={serviceCode}", headers, TimeSpan.FromSeconds(60)).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            return Task.FromResult(MapperCommand.ConvertModelToCommandModel(response.Data ?? new InterrogateResponse()));
        }

        /// <summary>
        /// Targets "Interrogado/InterrogarApagarGprs" and otherwise matches InterrogateGprs.
        /// </summary>
        public Task<CommandResultModel> InterrogateGprsTurnOff(SecurityModel security, string serviceCode)
        {
            Dictionary<string, string> headers = new Dictionary<string, string>
            {
                { "Authorization", security.TokenJwt ?? "" }
            };

            RestHttpResponse<InterrogateResponse> response = HttpService.Get<InterrogateResponse>($"{urlCommand}/Interrogado/InterrogarApagarGprs?placa={serviceCode}", headers, TimeSpan.FromSeconds(60)).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            return Task.FromResult(MapperCommand.ConvertModelToCommandModel(response.Data ?? new InterrogateResponse()));
        }

        /// <summary>
        /// Satellite counterpart of InterrogateGprs, calling "Interrogado/InterrogarSatelital".
        /// </summary>
        public Task<CommandResultModel> InterrogateSatellite(SecurityModel security, string serviceCode)
        {
            Dictionary<string, string> headers = new Dictionary<string, string>
            {
                { "Authorization", security.TokenJwt ?? "" }
            };

            RestHttpResponse<InterrogateResponse> response = HttpService.Get<InterrogateResponse>($"{urlCommand}/Interrogado/InterrogarSatelital?placa={serviceCode}", headers, TimeSpan.FromSeconds(60)).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            return Task.FromResult(MapperCommand.ConvertModelToCommandModel(response.Data ?? new InterrogateResponse()));
        }

        /// <summary>
        /// Targets "Interrogado/InterrogarApagarSatelital", with the same 60-second timeout and
        /// null fallback as the other interrogations.
        /// </summary>
        public Task<CommandResultModel> InterrogateSatelliteTurnOff(SecurityModel security, string serviceCode)
        {
            Dictionary<string, string> header = new Dictionary<string, string>
            {
                { "Authorization", security.TokenJwt ?? "" }
            };

            RestHttpResponse<InterrogateResponse> response = HttpService.Get<InterrogateResponse>($"{urlCommand}/Interrogado/InterrogarApagarSatelital?placa={serviceCode}", header, TimeSpan.FromSeconds(60)).Result;

            if (response.IsException)
            {
                throw response.Exception;
            }

            return Task.FromResult(MapperCommand.ConvertModelToCommandModel(response.Data ?? new InterrogateResponse()));
        }

        /// <summary>
        /// As an async void method, callers cannot await it or catch exceptions thrown after the
        /// first await. The Post result is not inspected.
        /// </summary>
        public async void ApplyMetrics(SecurityModel security, ApplyMetricsRequest metricDto)
        {
            Dictionary<string, string> headers = new Dictionary<string, string>
            {
                { "Authorization", security.TokenJwt ?? "" }
            };
            // Sends metricDto as the body to "{urlCommand}/Metrics" with the same Authorization
            // header as the command calls.
            await HttpService.Post($"{urlCommand}/Metrics", metricDto, headers);
        }

        /// <summary>
        /// Same flow as TurnOnGprs but against "Encendido/EncenderSatelital".
        /// </summary>
        public Task<CommandResultModel> TurnOnSatellite(SecurityModel security, string serviceCode)
        {
            Dictionary<string, string> headers = new Dictionary<string, string>
            {
                { "Authorization", security.TokenJwt ?? "" }
            };
            RestHttpResponse<TurnOnResponse> response = HttpService.Get<TurnOnResponse>($"{urlCommand}/Encendido/EncenderSatelital?placa={serviceCode}", headers, TimeSpan.FromSeconds(60)).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            return Task.FromResult(MapperCommand.ConvertModelToCommandModel(response.Data ?? new TurnOnResponse()));
        }

        public Task<CommandResultModel> TurnOffSatellite(SecurityModel security, string serviceCode)
        {
            Dictionary<string, string> headers = new Dictionary<string, string>
            {
                { "Authorization", security.TokenJwt ?? "" }
            };
            // The response is read as InterrogateResponse, and only its IsException flag is used.
            RestHttpResponse<InterrogateResponse> response = HttpService.Get<InterrogateResponse>($"{urlCommand}/Apagado/ApagarSatelital?placa={serviceCode}", headers, TimeSpan.FromSeconds(60)).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            // Whenever no exception was flagged, the result is a fresh CommandResultModel, and the
            // received payload is not mapped.
            return Task.FromResult(new CommandResultModel());
        }
    }
}
