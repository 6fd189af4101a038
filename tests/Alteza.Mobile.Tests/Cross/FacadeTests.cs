/*
 * Checks the turn-off, turn-on and interrogation flows of the command facades. Each test resolves
 * them from its own Autofac child scope, whose ISettings send command and location calls to a
 * Loopback server. Every request gets the same body built by Reply, so a test steers the next flow
 * by setting server.Body between calls. It then checks the order of calls through the request
 * paths. The facades answer through events, not return values, so each test keeps the last event
 * argument, or waits for it when the send isn't awaited.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Alteza.Mobile.Cross;
using Alteza.Mobile.Cross.Facade;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Vehicle;
using Alteza.Mobile.Tests.Infrastructure;
using Autofac;
using Xunit;

namespace Alteza.Mobile.Tests.Cross
{
    /// <summary>
    /// The command facades as the app's container builds them, against a loopback listener. One
    /// answer body carries the fields of every command reply, so a whole flow runs on it.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class FacadeTests
    {
        /// <summary>The app's start builds the container.</summary>
        public FacadeTests(AppHost host)
        {
        }

        /// <summary>
        /// Used by every call as the signed-in user; the turn-off test checks that the command call
        /// carries the interrogation's token "tok" instead.
        /// </summary>
        static readonly SecurityModel Security = new SecurityModel { UserName = "jdoe", TokenJwt = "jwt", TokenNw = new Authorization { Token = "nw" } };
        /// <summary>
        /// The vehicle's last known event time; replies default generationDateGMT to it, so an
        /// interrogation sees a newer event only when lastEvent is later.
        /// </summary>
        static readonly DateTime Reported = new DateTime(2024, 1, 1, 10, 0, 0);

        /// <summary>
        /// accepted sets all three state flags at once. satellite and attempts go into
        /// ResultadoInterrogacion, a JSON string nested inside the body, since it is serialized on
        /// its own first. executed sets Resultado in Respuesta, which the validation reads.
        /// Example: Reply(accepted: false, satellite: true, attempts: 2) gives EstadoInterrogacion
        /// false and a nested result with AceptaSatelital true and InterrogacionesDisponibles 2.
        /// </summary>
        static string Reply(bool accepted, bool satellite = false, int attempts = 0, bool executed = true, DateTime? lastEvent = null) =>
            Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                Accepted = 1,
                EstadoInterrogacion = accepted,
                ResultadoInterrogacion = Newtonsoft.Json.JsonConvert.SerializeObject(new { Token = "tok", TiempoEspera = 0, AceptaSatelital = satellite, InterrogacionesDisponibles = attempts }),
                EstadoApagado = accepted,
                EstadoEncendido = accepted,
                ResultadoEncender = "{\"TiempoEspera\":0}",
                Respuesta = "{\"Resultado\":" + (executed ? "true" : "false") + "}",
                serviceCode = "ABC123",
                generationDateGMT = lastEvent ?? Reported
            });

        /// <summary>
        /// The app registers the facades once, bound to its own settings; here each test gets its
        /// own, whose services point at the listener.
        /// </summary>
        static ILifetimeScope Scope(Loopback server)
        {
            // Only the two service roots change; both end in a slash, so requests arrive with
            // paths such as "/command/Apagado/ApagarGPRS".
            var settings = new Settings();
            settings.Services.Command = server.Url + "/command/";
            settings.Services.Location = server.Url + "/location/";
            // Registrations in the child scope take precedence over the container's for resolves
            // made from it. The facades are registered again here so they are built inside the
            // scope with its ISettings.
            return Startup.Container.BeginLifetimeScope(b =>
            {
                b.RegisterInstance<ISettings>(settings);
                b.RegisterType<TurnOffFacade>().As<ITurnOffFacade>();
                b.RegisterType<TurnOnFacade>().As<ITurnOnFacade>();
                b.RegisterType<InterrogateFacade>().As<IInterrogateFacade>();
            });
        }

        /// <summary>
        /// A new model for each call, so no call starts from a model a previous call returned or
        /// changed.
        /// </summary>
        static EventModel Vehicle() => new EventModel { ServiceCode = "ABC123", Date = Reported };

        /// <summary>
        /// Drops the query string and the server's base URL, leaving paths such as
        /// "/command/Interrogado/InterrogarGprs".
        /// </summary>
        static string[] Paths(Loopback server) => server.Requests.Select(x => x.Path.Split('?')[0].Replace(server.Url, "")).ToArray();

        [Fact]
        public async Task TurnOffOverGprsSendsTheInterrogationTokenThenValidates()
        {
            using (var server = new Loopback(200, Reply(accepted: true)))
            using (var scope = Scope(server))
            {
                var facade = scope.Resolve<ITurnOffFacade>();
                SendCommandDto response = null;
                // The asserts right after each await rely on the event being raised before
                // SendTurnOff's task completes.
                facade.OnResponseTurnOff += (s, e) => response = e;

                await facade.SendTurnOff(Security, Vehicle(), true);

                Assert.True(response.IsValid);
                // Interrogation over GPRS, then the turn-off itself, then the validation, in that
                // order.
                Assert.Equal(new[] { "/command/Interrogado/InterrogarApagarGprs", "/command/Apagado/ApagarGPRS", "/command/Apagado/ValidarRespuesta" }, Paths(server));
                // Requests[1] is the turn-off call; its Authorization holds the token from the
                // interrogation's nested result.
                Assert.Equal("tok", server.Requests[1].Authorization);

                // Same flow, but the validation answers Resultado false, so the response is
                // invalid.
                server.Body = Reply(accepted: true, executed: false);
                await facade.SendTurnOff(Security, Vehicle(), true);
                Assert.False(response.IsValid);
            }
        }

        [Fact]
        public async Task RefusedTurnOffOffersTheSatelliteRetryWhichSendsOverSatellite()
        {
            using (var server = new Loopback(200, Reply(accepted: false, satellite: true, attempts: 2)))
            using (var scope = Scope(server))
            {
                var facade = scope.Resolve<ITurnOffFacade>();
                SendCommandDto response = null;
                facade.OnResponseTurnOff += (s, e) => response = e;

                // A refused interrogation ends the flow after its first call, and the result
                // carries the satellite offer and the attempts left.
                await facade.SendTurnOff(Security, Vehicle(), true);
                Assert.False(response.IsValid);
                Assert.True(response.CommandResult.IsSatellital);
                Assert.Equal(2, response.CommandResult.InterrogationsAvailable);
                Assert.Equal(new[] { "/command/Interrogado/InterrogarApagarGprs" }, Paths(server));

                // Cleared so the retry's paths are checked alone.
                server.Requests.Clear();
                server.Body = Reply(accepted: true);
                // false selects the satellite endpoints; response.Model is the vehicle handed back
                // with the refusal.
                await facade.SendTurnOff(Security, response.Model, false);
                Assert.True(response.IsValid);
                Assert.Equal(new[] { "/command/Interrogado/InterrogarApagarSatelital", "/command/Apagado/ApagarSatelital", "/command/Apagado/ValidarRespuesta" }, Paths(server));
            }
        }

        [Fact]
        public async Task TurnOnIsValidatedOnlyWhenTheServerAcceptsIt()
        {
            using (var server = new Loopback(200, Reply(accepted: false)))
            using (var scope = Scope(server))
            {
                var facade = scope.Resolve<ITurnOnFacade>();
                SendCommandDto response = null;
                facade.OnResponseTurnOn += (s, e) => response = e;

                await facade.SendTurnOn(Security, Vehicle());
                // Refused: one request only, with no validation.
                Assert.False(response.IsValid);
                Assert.Equal(new[] { "/command/Encendido/EncenderGPRS" }, Paths(server));

                server.Body = Reply(accepted: true);
                await facade.SendTurnOn(Security, Vehicle());
                Assert.True(response.IsValid);
                // Requests aren't cleared, so the list holds both flows; only the accepted flow's
                // last call is checked.
                Assert.Equal("/command/Encendido/ValidarRespuesta", Paths(server).Last());
            }
        }

        /// <summary>
        /// SendInterrogate isn't awaited, so the helper waits for the answer event, up to 20
        /// seconds. TrySetResult ignores any later raise. The handler is removed so a later call
        /// doesn't fire into an old source.
        /// </summary>
        static async Task<SendCommandDto> Interrogate(IInterrogateFacade facade, EventModel vehicle, bool gprs)
        {
            var answered = new TaskCompletionSource<SendCommandDto>();
            EventHandler<SendCommandDto> handler = (s, e) => answered.TrySetResult(e);
            facade.OnResponseInterrogation += handler;
            facade.SendInterrogate(Security, vehicle, gprs, SourceAction.ExecuteCommand);
            var response = await answered.Task.WaitAsync(TimeSpan.FromSeconds(20));
            facade.OnResponseInterrogation -= handler;
            return response;
        }

        [Fact]
        public async Task InterrogationLocatesOnlyWithANewerEventAndRetriesOverSatellite()
        {
            using (var server = new Loopback(200, Reply(accepted: true, lastEvent: Reported.AddMinutes(5))))
            using (var scope = Scope(server))
            {
                var facade = scope.Resolve<IInterrogateFacade>();

                // The reply's event is 5 minutes newer than the vehicle's, so the facade fetches
                // the location by service code and returns the newer date.
                var located = await Interrogate(facade, Vehicle(), true);
                Assert.True(located.IsValid);
                Assert.Equal(Reported.AddMinutes(5), located.Model.Date);
                Assert.Equal(SourceAction.ExecuteCommand, located.Source);
                Assert.Equal(new[] { "/command/Interrogado/InterrogarGprs", "/location/Location/ABC123" }, Paths(server));

                server.Body = Reply(accepted: true);
                // The reply's event date equals the vehicle's, so there is no newer event: the
                // answer is invalid and the date stays Reported.
                var stale = await Interrogate(facade, Vehicle(), true);
                Assert.False(stale.IsValid);
                Assert.Equal(Reported, stale.Model.Date);

                server.Requests.Clear();
                server.Body = Reply(accepted: false, satellite: true, attempts: 3);
                // Refused with a satellite offer: Assert.Single shows that no location call
                // follows.
                var refused = await Interrogate(facade, Vehicle(), true);
                Assert.False(refused.IsValid);
                Assert.True(refused.CommandResult.IsSatellital);
                Assert.Equal(3, refused.CommandResult.InterrogationsAvailable);
                Assert.Single(server.Requests);

                // Requests weren't cleared after the refusal, so index 1 is the first call of the
                // satellite retry.
                await Interrogate(facade, refused.Model, false);
                Assert.Equal("/command/Interrogado/InterrogarSatelital", Paths(server)[1]);
            }
        }

        [Fact]
        public async Task InterrogationAnsweredByTheRealTimeFeedGivesNoSecondAnswer()
        {
            using (var server = new Loopback(200, Reply(accepted: true, lastEvent: Reported.AddMinutes(5))))
            using (var scope = Scope(server))
            {
                var facade = scope.Resolve<IInterrogateFacade>();
                var answers = 0;
                // Cancelling the token source the facade passes out stands for the real-time feed
                // having answered, and the test expects no OnResponseInterrogation after it.
                facade.OnReceiveCommand += (s, e) => e.CancellationTokenSource.Cancel();
                facade.OnResponseInterrogation += (s, e) => answers++;

                facade.SendInterrogate(Security, Vehicle(), true, SourceAction.HomeContent);
                // The send runs without being awaited: poll until the first request arrives, then
                // allow 500 ms for any later request or answer to show up.
                while (server.Requests.Count == 0)
                    await Task.Delay(50);
                await Task.Delay(500);

                Assert.Equal(0, answers);
                Assert.Equal(new[] { "/command/Interrogado/InterrogarGprs" }, Paths(server));
            }
        }
    }
}
