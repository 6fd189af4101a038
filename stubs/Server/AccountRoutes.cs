// Stand-in routes (stubs/Server) of the sign-in services (the user-security API and the Keycloak
// token server: a plain stand-in that grants tokens only to the users in data.json), the user
// APIs (groups, preferences, sessions, contacts), the country manager (support contacts, menus,
// features), the mobile app API (version) and the survey service. Written from the app's callers.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Alteza.Mobile.Server
{
    public static class AccountRoutes
    {
        public static void Map(WebApplication app, Store store)
        {
            // A wrong password or an unknown user still answers 200: idPais 0 is what the app
            // reads as "login incorrect", and a token naming UserNotExist ends a stored session.
            app.MapPost("/security/api/v1/Login/authenticate", async (HttpRequest request) =>
            {
                var body = await Store.Body(request);
                lock (store)
                {
                    var userName = Store.Str(body, "userName");
                    var user = store.SignIn(userName, Store.Str(body, "password"));
                    if (user == null)
                    {
                        var token = store.User(userName) == null ? "UserNotExist" : string.Empty;
                        return Results.Json(new { token, dbUser = new { idPais = 0, idCliente = 0, roles = Array.Empty<string>() } });
                    }
                    return Results.Json(new
                    {
                        token = store.Issue(Store.Str(user, "userName"), "jwtSeconds"),
                        dbUser = new
                        {
                            idPais = (int)Store.Num(user, "countryId"),
                            idCliente = (int)Store.Num(user, "customerId"),
                            HorasDiferencia = (int)Store.Num(user, "hoursDifference"),
                            ZonaHoraria = Store.Str(user, "zone"),
                            UnidadMedida = Store.Str(user, "measure"),
                            RazonSocial = Store.Str(user, "businessName"),
                            roles = user["roles"].DeepClone(),
                            State = "Active",
                            ReferenciaAplicaciones = string.Empty,
                            ReferenciaServicios = string.Empty,
                        },
                    });
                }
            });

            // The token endpoint: password and refresh_token grants. Errors carry the texts the
            // app looks for ("Invalid user credentials", "Invalid refresh token").
            app.MapPost("/keycloak/auth/realms/alteza-base/protocol/openid-connect/token", async (HttpRequest request) =>
            {
                // Only grant_type, username, password and refresh_token are read; client_id,
                // client_secret and scope are never checked, where Keycloak refuses a request from
                // an unknown client.
                var form = await request.ReadFormAsync();
                lock (store)
                {
                    string userName;
                    if (form["grant_type"] == "password")
                    {
                        userName = Store.Str(store.SignIn(form["username"], form["password"]), "userName");
                        if (userName == null)
                        {
                            return Results.Json(new { error = "invalid_grant", error_description = "Invalid user credentials" }, statusCode: 401);
                        }
                    }
                    else if (form["grant_type"] == "refresh_token")
                    {
                        userName = store.Redeem(form["refresh_token"]);
                        if (userName == null)
                        {
                            return Results.Json(new { error = "invalid_grant", error_description = "Invalid refresh token" }, statusCode: 400);
                        }
                    }
                    else
                    {
                        // Keycloak's other grants, such as client_credentials and
                        // authorization_code, all end here as unsupported.
                        return Results.Json(new { error = "unsupported_grant_type" }, statusCode: 400);
                    }
                    // Keycloak's answer also carries fields such as scope, session_state and
                    // not-before-policy, and an id_token for the openid scope; this one has only
                    // the tokens, their lifetimes and the type.
                    return Results.Json(new
                    {
                        access_token = store.Issue(userName, "accessSeconds"),
                        expires_in = store.Seconds("accessSeconds"),
                        refresh_token = store.Issue(userName, "refreshSeconds", true),
                        refresh_expires_in = store.Seconds("refreshSeconds"),
                        token_type = "Bearer",
                    });
                }
            });

            var user = app.MapGroup("/user/api");
            user.MapGet("/v1/Group", (string userName) =>
            {
                lock (store)
                {
                    var owner = store.User(userName);
                    return Results.Json(new JsonArray(store.Items("groups").Where(g => owner != null && Store.Num(g, "customerId") == Store.Num(owner, "customerId")).Select(g => g.DeepClone()).ToArray()));
                }
            });
            user.MapGet("/v2/Preference/timezones", () => Read(store, () => store.Data["timeZones"].DeepClone()));

            // Saved preferences come back in the next sign-in's profile.
            user.MapPost("/v2/Preference", async (HttpRequest request) =>
            {
                var body = await Store.Body(request);
                lock (store)
                {
                    var owner = store.User(Store.Str(body, "userName"));
                    if (owner == null)
                    {
                        return Results.NotFound();
                    }
                    owner["zone"] = Store.Str(body, "zone");
                    owner["timeZone"] = Store.Str(body, "timeZone");
                    owner["measure"] = Store.Str(body, "measure");
                    owner["hoursDifference"] = (int)Store.Num(body, "hoursDifference");
                    return Results.Json(true);
                }
            });

            var monolith = app.MapGroup("/usermonolith/api");
            monolith.MapPost("/V1/Session", async (HttpRequest request) =>
            {
                var body = await Store.Body(request);
                lock (store)
                {
                    store.Sessions[Store.Str(body, "DeviceId") ?? string.Empty] = body;
                }
                return Results.Ok();
            });
            monolith.MapDelete("/V1/Session", (string deviceId) =>
            {
                lock (store)
                {
                    store.Sessions.Remove(deviceId ?? string.Empty);
                }
                return Results.Ok();
            });

            // The contact routes take the Keycloak access token.
            monolith.MapGet("/v2/oauth/Contact", (HttpRequest request, int customerId) => Owned(store, request, customerId,
                () => new JsonArray(store.Items("contacts").Where(c => Store.Num(c, "CustomerId") == customerId).Select(c => c.DeepClone()).ToArray())));
            // The customer's emergency contacts, then the contacts the app saved, in their shape; a
            // saved contact's country is the one of its number's calling code.
            monolith.MapGet("/v2/oauth/Contact/emergency/{customerId}", (HttpRequest request, int customerId) => Owned(store, request, customerId,
                () => new JsonArray(store.Items("emergencyContacts").Where(c => Store.Num(c, "customerId") == customerId).Select(c => c.DeepClone())
                    .Concat(store.Items("contacts").Where(c => Store.Num(c, "CustomerId") == customerId).Select(c => new JsonObject
                    {
                        ["Name"] = Store.Str(c, "ContactName"),
                        ["Email"] = Store.Str(c, "Email"),
                        ["Phone1"] = Store.Str(c, "Phone"),
                        ["CountryName"] = store.Items("countries").Where(k => Store.Str(c, "Phone").StartsWith("+" + Store.Str(k, "CallingCode"))).Select(k => Store.Str(k, "Name")).FirstOrDefault(),
                    })).ToArray())));
            monolith.MapPost("/v2/oauth/Contact", (HttpRequest request) => SaveContact(store, request, true));
            monolith.MapPut("/v2/oauth/Contact", (HttpRequest request) => SaveContact(store, request, false));

            var country = app.MapGroup("/countrymanager/api");
            country.MapGet("/contact/{countryId}", (int countryId) =>
            {
                lock (store)
                {
                    var contact = store.Items("countryContacts").FirstOrDefault(c => Store.Num(c, "Id") == countryId);
                    return contact == null ? Results.NotFound() : Results.Json(contact.DeepClone());
                }
            });
            country.MapGet("/Menu/{countryId}/{channelId}", (HttpRequest request, string countryId, string roles) =>
                Read(store, () => new JsonObject { ["Menu"] = MenuOptions(store.Data["menus"][countryId], roles, Store.Host(request)) }));
            // The contract page that country 1's menu links to; the app shows it in its web view.
            app.MapGet("/alteza/contrato", () => Results.Content("<html><body><h1>Contrato de prestación de servicios</h1></body></html>", "text/html; charset=utf-8"));
            country.MapGet("/Feature/{countryId}/{channelId}", (HttpRequest request, string countryId, string roles) =>
                Read(store, () => new JsonObject
                {
                    ["ProductFeature"] = new JsonArray(new JsonObject { ["Product"] = "Sat24", ["Features"] = MenuOptions(store.Data["features"][countryId], roles, Store.Host(request)) }),
                }));

            // The newest version published for the system; "" asks for no update.
            app.MapGet("/app/Api/General", (string so) => Read(store, () => JsonValue.Create(Store.Str(store.Data["appVersion"], so ?? string.Empty) ?? string.Empty)));

            var survey = app.MapGroup("/feedback/api/Survey");
            survey.MapGet("/validateUsersModule/{userName}/App", (string userName, string module) =>
            {
                lock (store)
                {
                    return Results.Json(Store.Bool(store.User(userName), "survey") && !store.Answered.Contains(userName + "|" + (module ?? "Application")));
                }
            });
            survey.MapGet("/feedbackModule/app", (string module) =>
                Read(store, () => new JsonArray(store.Items("questions").Where(q => Store.Str(q, "module") == (module ?? "Application")).Select(q => q.DeepClone()).ToArray())));
            survey.MapPost("/feedback", async (HttpRequest request) =>
            {
                var body = await Store.Body(request);
                lock (store)
                {
                    var question = store.Items("questions").FirstOrDefault(q => Store.Num(q, "FeedbackId") == Store.Num(body, "FeedbackId"));
                    store.Answered.Add(Store.Str(body, "UserName") + "|" + (Store.Str(question, "module") ?? "Application"));
                    store.Data["surveyAnswers"].AsArray().Add(body);
                    return Results.Json(true);
                }
            });
        }

        public static IResult Read(Store store, Func<JsonNode> read)
        {
            lock (store)
            {
                return Results.Json(read());
            }
        }

        /// <summary>Answers only a caller of the customer asked for.</summary>
        static IResult Owned(Store store, HttpRequest request, int customerId, Func<JsonNode> read)
        {
            lock (store)
            {
                var caller = store.Caller(request);
                if (caller == null)
                {
                    return Results.Unauthorized();
                }
                return Store.Num(caller, "customerId") != customerId ? Results.StatusCode(403) : Results.Json(read());
            }
        }

        /// <summary>A new contact gets an id and is listed; an update replaces the contact with its id.</summary>
        static async Task<IResult> SaveContact(Store store, HttpRequest request, bool create)
        {
            var body = (await Store.Body(request)).AsObject();
            lock (store)
            {
                var caller = store.Caller(request);
                if (caller == null)
                {
                    return Results.Unauthorized();
                }
                var contacts = store.Data["contacts"].AsArray();
                body["CustomerId"] = (int)Store.Num(caller, "customerId");
                if (create)
                {
                    body["Id"] = store.NextId++;
                    contacts.Add(body);
                    return Results.Json(body.DeepClone(), statusCode: 201);
                }
                var old = contacts.FirstOrDefault(c => Store.Num(c, "Id") == Store.Num(body, "Id") && Store.Num(c, "CustomerId") == Store.Num(caller, "customerId"));
                if (old == null)
                {
                    return Results.NotFound();
                }
                contacts[contacts.IndexOf(old)] = body;
                return Results.Json(body.DeepClone());
            }
        }

        /// <summary>
        /// A menu or feature list of a country. An option that names roles is enabled only for a
        /// caller holding one of them; a NavigateTo path is made a full address of this server.
        /// </summary>
        static JsonArray MenuOptions(JsonNode list, string roles, string host)
        {
            var held = (roles ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            var result = new JsonArray();
            foreach (var option in list?.AsArray().Select(o => o.DeepClone().AsObject()) ?? Enumerable.Empty<JsonObject>())
            {
                if (option["roles"] is JsonArray needed)
                {
                    option["Enable"] = Store.Bool(option, "Enable") && needed.Any(r => held.Contains(r.ToString(), StringComparer.OrdinalIgnoreCase));
                    option.Remove("roles");
                }
                if ((Store.Str(option, "NavigateTo") ?? string.Empty).StartsWith("/"))
                {
                    option["NavigateTo"] = host + Store.Str(option, "NavigateTo");
                }
                result.Add(option);
            }
            return result;
        }
    }
}
