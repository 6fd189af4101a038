/*
 * Runs the app's repositories against a Loopback listener. SettingsFor gives each service its own
 * base path on that listener, so the recorded path names the service, route and query that were
 * used. Each test scripts the reply through Status or Body, calls one repository method, then
 * checks both the mapped result and the recorded path, Authorization header or JSON body.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Alteza.Mobile.Infrastructure.Repositories.Alarm;
using Alteza.Mobile.Infrastructure.Repositories.Contact;
using Alteza.Mobile.Infrastructure.Repositories.Location;
using Alteza.Mobile.Infrastructure.Repositories.TrafficControl;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Login;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Alteza.Mobile.Tests.Infrastructure
{
    /// <summary>
    /// Repositories against a loopback listener, each service URL pointed at it.
    /// </summary>
    public class RepositoryTests
    {
        /// <summary>
        /// Shared credentials. The user name and token appear in request bodies, queries and
        /// Authorization headers asserted below.
        /// </summary>
        static readonly SecurityModel Security = new SecurityModel { UserName = "jdoe", TokenJwt = "jwt" };

        /// <summary>
        /// A new Settings for each server, since every Loopback has its own port.
        /// </summary>
        static Settings SettingsFor(Loopback server)
        {
            var settings = new Settings();
            settings.Services.Alarm = server.Url + "/alarm/api/";
            settings.Services.Alerts = server.Url + "/alerts/api/";
            settings.Services.Location = server.Url + "/location/api/";
            settings.Services.UserMonolith = server.Url + "/usermonolith/api/";
            settings.Services.GooglePlacesSearch = server.Url + "/google/place/";
            return settings;
        }

        [Fact]
        public async Task DeleteAlarmSendsTheAlarmAndCountsOnlyOk()
        {
            using (var server = new Loopback(200))
            {
                var repository = new AlarmRepository(SettingsFor(server));
                // A 200 reply gives true.
                Assert.True(await repository.DeleteAlarm(Security, "a1"));
                server.Status = 202;
                // A 202 is also an HTTP success but gives false, because only 200 counts.
                Assert.False(await repository.DeleteAlarm(Security, "a1"));

                var request = server.Requests[0];
                Assert.Equal("/alarm/api/Alarm/delete", request.Path);
                // Compared as parsed JSON, so property order and spacing do not matter.
                Assert.Equal(JObject.Parse("{\"AlarmsId\":[\"a1\"],\"UserName\":\"jdoe\"}"), JObject.Parse(request.Body), JToken.EqualityComparer);
            }
        }

        [Fact]
        public async Task ListedAlarmIsAttendedWithEachOfItsChildren()
        {
            // One group whose reply says QuantityChild 0, with two child alarms under
            // Detail.Alarms.
            const string alarms = "[{\"ServiceCode\":\"ABC123\",\"TypeId\":7,\"QuantityChild\":0,\"DetailStatus\":{\"Status\":0}," +
                "\"Detail\":{\"First\":{\"AlarmId\":\"a1\",\"Coordinates\":{}},\"Last\":{\"AlarmId\":\"a2\",\"Coordinates\":{}}," +
                "\"Alarms\":[{\"AlarmId\":\"a1\",\"CorrelationId\":\"c1\",\"Coordinates\":{}},{\"AlarmId\":\"a2\",\"CorrelationId\":\"c2\",\"Coordinates\":{}}]}}]";
            using (var server = new Loopback(200, alarms))
            {
                var repository = new AlarmRepository(SettingsFor(server));
                var alarm = (await repository.GetAlarms(Security, "es")).Single();
                Assert.Equal("/alarm/api/v2/Alarm/groupalarmbyuser?cultureName=es&userName=jdoe", server.Requests[0].Path);
                // The result has QuantityChild 1 though the reply says 0, so the repository does
                // not copy that field.
                Assert.Equal(1, alarm.QuantityChild);

                server.Body = "{\"isAttend\":true,\"user\":\"jdoe\"}";
                // The lower-case "isAttend" in the reply still maps to IsAttend.
                Assert.True((await repository.AttendAlarm(Security, alarm, "checked")).IsAttend);

                var request = JObject.Parse(server.Requests[1].Body);
                Assert.Equal("/alarm/api/v2/Alarm/attend", server.Requests[1].Path);
                // Every child of the group is sent with its correlation id, in order. Channel is
                // always "APP", and AlarmTypeId comes from the group's TypeId of 7.
                Assert.Equal(new[] { "a1:c1", "a2:c2" }, request["Alarms"].Select(a => a["AlarmId"] + ":" + a["CorrelationId"]));
                Assert.Equal(new object[] { "checked", "APP", "jdoe", 7 },
                    new object[] { (string)request["Comment"], (string)request["Channel"], (string)request["UserName"], (int)request["AlarmTypeId"] });
            }
        }

        [Theory]
        [InlineData(1, "en", AlarmStatus.Attended, "Speeding")]
        [InlineData(2, "es", AlarmStatus.InProgress, "Exceso")]
        public async Task AlertStateAndTextFollowStateAndLanguage(int state, string language, AlarmStatus status, string message)
        {
            // State 1 maps to Attended and 2 to InProgress. The message is taken from Detail_En or
            // Detail_Es by language.
            var alert = "{\"id\":\"x1\",\"State\":" + state + ",\"Detail_En\":\"Speeding\",\"Detail_Es\":\"Exceso\"," +
                "\"DataDisplay\":[{\"label\":\"Fuel-Level\",\"typeParameters\":\"Percent\",\"value\":\"50\"}]}";
            using (var server = new Loopback(200, alert))
            {
                var alarm = await new AlarmRepository(SettingsFor(server)).GetAlarmWithoutAction(Security, "x1", language);

                // This service gets the bare token, while the location and contact calls below get
                // it after "bearer ".
                Assert.Equal(("/alerts/api/alarmas/ObtenerAlarma?id=x1", "jwt"), (server.Requests[0].Path, server.Requests[0].Authorization));
                Assert.Equal(status, alarm.Status);
                Assert.Equal(message, alarm.Message);
                // The label "Fuel-Level" becomes the key strfuellevel: lower-cased, hyphen
                // removed, "str" in front. The type "Percent" is lower-cased.
                Assert.Equal(("strfuellevel", "percent"), (alarm.Data[0].Key, alarm.Data[0].Type));
            }
        }

        [Fact]
        public async Task VehicleStateFollowsTheReportAge()
        {
            // Report times are taken from the current clock, so each vehicle's report age is the
            // same whenever the test runs.
            var now = DateTime.UtcNow.ToString("o");
            var old = DateTime.UtcNow.AddHours(-3).ToString("o");
            var vehicles = "[{\"serviceCode\":\"A\",\"state\":\"Detenido-Ralenti\",\"generationDateGMT\":\"" + now + "\",\"temperature\":\"20|25\",\"address\":\"Calle 5\",\"addressTown\":\"Bogota\"}," +
                "{\"serviceCode\":\"B\",\"state\":\"Movimiento\",\"generationDateGMT\":\"" + old + "\",\"temperature\":\"N/A|N/A\",\"address\":\"Calle 6\"}," +
                "{\"serviceCode\":\"C\",\"generationDateGMT\":\"" + old + "\"}]";
            using (var server = new Loopback(200, vehicles))
            {
                var events = await new LocationRepository(SettingsFor(server)).GetEventVehicles(Security, "jdoe");

                Assert.Equal(("/location/api/Location/jdoe/vehicles", "bearer jwt"), (server.Requests[0].Path, server.Requests[0].Authorization));
                // A reports now with "Detenido-Ralenti" and gives Detenido. B reports three hours
                // ago and gives SinSenal despite "Movimiento". C, as old but with no state, gives
                // NoReporta.
                Assert.Equal(new[] { VehicleState.Detenido, VehicleState.SinSenal, VehicleState.NoReporta }, events.Select(e => e.State));
                // "20|25" becomes two Celsius readings and "N/A|N/A" gives null. The address gets
                // ", town" only when addressTown is present.
                Assert.Equal(new[] { "20 °C / 25 °C", null }, events.Take(2).Select(e => e.Temperature));
                Assert.Equal(new[] { "Calle 5, Bogota", "Calle 6" }, events.Take(2).Select(e => e.FullAddress));
            }
        }

        [Fact]
        public void ContactListAndPlaceSearchAskTheirServicePaths()
        {
            using (var server = new Loopback(200, "[]"))
            {
                // The contact call authenticates with TokenKeyCloak's token, not with TokenJwt.
                var user = new UserModel { CustomerId = 42, Security = new SecurityModel { TokenKeyCloak = new Authorization { Token = "kc" } } };
                // GetContacts returns a task and is awaited by blocking. The places search below
                // returns its list directly.
                Assert.Empty(new UserContactRepository(SettingsFor(server)).GetContacts(user).Result);
                Assert.Equal(("/usermonolith/api/v2/oauth/Contact?customerId=42", "bearer kc"), (server.Requests[0].Path, server.Requests[0].Authorization));

                server.Body = "{\"predictions\":[{\"description\":\"Cafe\",\"place_id\":\"p1\"}]}";
                var places = new GooglePlacesRepository(SettingsFor(server)).GetPlacesFromGoogle("cafe");
                Assert.Equal("p1", places.Single().PlaceId);
                // Only the start of the path is checked, up to the query's first parameter.
                Assert.StartsWith("/google/place/autocomplete/json?input=cafe&", server.Requests[1].Path);
            }
        }
    }
}
