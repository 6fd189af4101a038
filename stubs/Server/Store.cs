// Stand-in data of the vendor's back end (stubs/Server): data.json, loaded once into memory and
// changed by the calls that change things. Not the vendor's code; written from the app's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace Alteza.Mobile.Server
{
    /// <summary>
    /// The data and the tokens handed out. Handlers lock the store around every read and write.
    /// Relative times in data.json (minutesAgo, the invoice day offsets, the route steps'
    /// MinutesAgo) are counted from the load.
    /// </summary>
    public class Store
    {
        public static readonly JsonNodeOptions Options = new JsonNodeOptions { PropertyNameCaseInsensitive = true };

        // Sign-in tokens and Keycloak access tokens, and Keycloak refresh tokens: token -> (user, expiry).
        readonly Dictionary<string, (string User, DateTime Expires)> tokens = new Dictionary<string, (string, DateTime)>();
        readonly Dictionary<string, (string User, DateTime Expires)> refreshTokens = new Dictionary<string, (string, DateTime)>();

        public Store(string path)
        {
            Data = JsonNode.Parse(File.ReadAllText(path), Options).AsObject();
            var now = DateTime.UtcNow;
            foreach (var vehicle in Items("vehicles"))
            {
                vehicle["generationDateGMT"] = Iso(now.AddMinutes(-Num(vehicle, "minutesAgo")));
                vehicle["arrivalTimeStamp"] = vehicle["generationDateGMT"].DeepClone();
                vehicle.Remove("minutesAgo");
            }
            foreach (var alarm in Items("alarms").SelectMany(g => g["alarms"].AsArray().Select(a => a.AsObject())))
            {
                alarm["EventDate"] = Iso(now.AddMinutes(-Num(alarm, "minutesAgo")));
                alarm.Remove("minutesAgo");
            }
            foreach (var invoice in Items("accounts").SelectMany(a => a["invoices"].AsArray().Select(i => i.AsObject())))
            {
                invoice["DocDate"] = Iso(now.Date.AddDays(Num(invoice, "docDays")));
                invoice["DueDate"] = Iso(now.Date.AddDays(Num(invoice, "dueDays")));
                invoice["SuspensionDate"] = Iso(now.Date.AddDays(Num(invoice, "suspensionDays")));
            }
            foreach (var route in Items("trafficRoutes"))
            {
                foreach (var step in new[] { "assignment", "start", "arrival", "end" })
                {
                    route[step + "Date"] = route[step + "MinutesAgo"] == null ? null : Iso(now.AddMinutes(-Num(route, step + "MinutesAgo")));
                    route.Remove(step + "MinutesAgo");
                }
            }
        }

        public JsonObject Data { get; }

        /// <summary>Device sessions by device id (UserMonolith V1/Session).</summary>
        public Dictionary<string, JsonNode> Sessions { get; } = new Dictionary<string, JsonNode>();

        /// <summary>One-time command tokens by plate, handed out by an interrogation.</summary>
        public Dictionary<string, string> CommandTokens { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>"user|module" pairs whose survey has been answered.</summary>
        public HashSet<string> Answered { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Onboarding entities of the table storage by "user|feature".</summary>
        public Dictionary<string, JsonNode> Onboarding { get; } = new Dictionary<string, JsonNode>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The invoices of each PlaceToPay checkout session by request id.</summary>
        public Dictionary<int, List<JsonNode>> Payments { get; } = new Dictionary<int, List<JsonNode>>();

        public int NextId { get; set; } = 1000;

        public IEnumerable<JsonObject> Items(string name) => Data[name].AsArray().Select(n => n.AsObject());

        public JsonObject User(string userName) => Items("users").FirstOrDefault(u => Same(Str(u, "userName"), userName));

        /// <summary>The user whose password matches, or null.</summary>
        public JsonObject SignIn(string userName, string password)
        {
            var user = User(userName);
            return user != null && Str(user, "password") == password ? user : null;
        }

        public JsonObject Vehicle(string serviceCode) => Items("vehicles").FirstOrDefault(v => Same(Str(v, "serviceCode"), serviceCode));

        public IEnumerable<JsonObject> Vehicles(JsonObject user) => Items("vehicles").Where(v => Num(v, "customerId") == Num(user, "customerId"));

        /// <summary>The users of the customer that owns the vehicle: those who see its alarms.</summary>
        public List<string> Watchers(string serviceCode)
        {
            var vehicle = Vehicle(serviceCode);
            return Items("users").Where(u => vehicle != null && Num(u, "customerId") == Num(vehicle, "customerId")).Select(u => Str(u, "userName")).ToList();
        }

        public string Issue(string userName, string lifetime, bool refresh = false)
        {
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
            (refresh ? refreshTokens : tokens)[token] = (userName, DateTime.UtcNow.AddSeconds(Seconds(lifetime)));
            return token;
        }

        public int Seconds(string lifetime) => (int)Num(Data["tokens"], lifetime);

        /// <summary>Takes a refresh token once; gives its user while it has not expired.</summary>
        public string Redeem(string refreshToken)
        {
            if (refreshToken == null || !refreshTokens.Remove(refreshToken, out var entry) || entry.Expires < DateTime.UtcNow)
            {
                return null;
            }
            return entry.User;
        }

        /// <summary>
        /// The user of the request's Authorization header: a token, raw or after "bearer ", that
        /// the store gave and that has not expired. Null otherwise.
        /// </summary>
        public JsonObject Caller(HttpRequest request)
        {
            var header = request.Headers.Authorization.ToString().Trim();
            var token = header.StartsWith("bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : header;
            return tokens.TryGetValue(token, out var entry) && entry.Expires > DateTime.UtcNow ? User(entry.User) : null;
        }

        /// <summary>A vehicle's position is reported now.</summary>
        public static void Touch(JsonObject vehicle)
        {
            vehicle["generationDateGMT"] = Iso(DateTime.UtcNow);
            vehicle["arrivalTimeStamp"] = Iso(DateTime.UtcNow);
        }

        /// <summary>The vehicle as the location service gives it, without the unit's data.</summary>
        public static JsonObject View(JsonObject vehicle)
        {
            var view = vehicle.DeepClone().AsObject();
            view.Remove("unit");
            return view;
        }

        public static async Task<JsonNode> Body(HttpRequest request)
        {
            var text = await new StreamReader(request.Body).ReadToEndAsync();
            return string.IsNullOrWhiteSpace(text) ? new JsonObject(Options) : JsonNode.Parse(text, Options);
        }

        public static string Host(HttpRequest request) => $"{request.Scheme}://{request.Host}";

        public static string Str(JsonNode node, string key) => node?[key]?.ToString();

        public static double Num(JsonNode node, string key) =>
            node?[key] is JsonValue value && value.GetValueKind() == JsonValueKind.Number ? double.Parse(value.ToJsonString(), CultureInfo.InvariantCulture) : 0;

        public static bool Bool(JsonNode node, string key) => node?[key]?.GetValueKind() == JsonValueKind.True;

        public static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        public static string Iso(DateTime utc) => utc.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);

        public static DateTime Date(JsonNode node, string key) =>
            DateTime.Parse(Str(node, key), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
    }
}
