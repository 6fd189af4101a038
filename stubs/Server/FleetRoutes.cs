// Stand-in routes (stubs/Server) of the fleet services: location, the vehicle-command server
// (which commands machines: here each command is answered from the vehicle's data in data.json
// and changes it), fuel, the day's route report and the alarm service. Written from the app's
// repositories and entities.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Alteza.Mobile.Server
{
    public static class FleetRoutes
    {
        /// <summary>The alarm states that the server uses, as the app's AlarmStatus numbers them.</summary>
        internal const int AlarmAttended = 0, AlarmNew = 3;

        public static void Map(WebApplication app, Store store, Push push)
        {
            // Both take the sign-in token as "bearer <token>".
            var location = app.MapGroup("/location/api/Location");
            location.MapGet("/{userName}/vehicles", (HttpRequest request, string userName) => Fleet(store, request, caller =>
                Store.Same(Store.Str(caller, "userName"), userName)
                    ? Results.Json(new JsonArray(store.Vehicles(caller).Select(v => (JsonNode)Store.View(v)).ToArray()))
                    : Results.StatusCode(403)));
            location.MapGet("/{serviceCode}", (HttpRequest request, string serviceCode) => Fleet(store, request, caller =>
            {
                var vehicle = store.Vehicles(caller).FirstOrDefault(v => Store.Same(Store.Str(v, "serviceCode"), serviceCode));
                return vehicle == null ? Results.NotFound() : Results.Json(Store.View(vehicle));
            }));

            MapCommands(app, store, push);

            // The plates come in the serviceCodes header.
            app.MapGet("/fuel/api/Vehicle/FuelLevel", (HttpRequest request) => Fleet(store, request, caller =>
            {
                var codes = request.Headers["serviceCodes"].ToString().Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                var result = store.Vehicles(caller).Where(v => codes.Contains(Store.Str(v, "serviceCode"), StringComparer.OrdinalIgnoreCase) && v["unit"]?["fuel"] != null)
                    .Select(v => new { eventDate = Store.Str(v, "generationDateGMT"), fuelValueProcessed = Store.Num(v["unit"], "fuel"), serviceCode = Store.Str(v, "serviceCode") });
                return Results.Json(new { exception = (string)null, isSuccess = true, result });
            }));

            app.MapGet("/route/services/api/Reports/GenerarReporteConsolidadoDiaActual", (HttpRequest request, string placa, string fecha, int diferencia) => Fleet(store, request, caller =>
            {
                var vehicle = store.Vehicles(caller).FirstOrDefault(v => Store.Same(Store.Str(v, "serviceCode"), placa));
                return vehicle == null ? Results.NotFound() : Results.Json(Trip(store, vehicle, fecha, diferencia));
            }));

            MapAlarms(app, store, push);
        }

        /// <summary>Runs answer for the caller that the request's token names; 401 without one.</summary>
        internal static IResult Fleet(Store store, HttpRequest request, Func<JsonObject, IResult> answer)
        {
            lock (store)
            {
                var caller = store.Caller(request);
                return caller == null ? Results.Unauthorized() : answer(caller);
            }
        }

        /// <summary>
        /// The unit's data says how it answers: gprs and satellite are the links it answers on,
        /// interrogations how many locate requests it has left. Turning on leaves the engine
        /// idling, turning off stops it; every answer that reaches the unit refreshes its report,
        /// which is pushed to the clients following it. Turning off over GPRS takes the one-time
        /// token that an interrogation gave, in place of the sign-in token.
        /// </summary>
        static void MapCommands(WebApplication app, Store store, Push push)
        {
            var command = app.MapGroup("/command/services/api");
            command.MapGet("/Interrogado/InterrogarGprs", (HttpRequest request, string placa) => Command(store, push, request, placa, v => Interrogate(store, v, true)));
            command.MapGet("/Interrogado/InterrogarApagarGprs", (HttpRequest request, string placa) => Command(store, push, request, placa, v => Interrogate(store, v, true)));
            command.MapGet("/Interrogado/InterrogarSatelital", (HttpRequest request, string placa) => Command(store, push, request, placa, v => Interrogate(store, v, false)));
            command.MapGet("/Interrogado/InterrogarApagarSatelital", (HttpRequest request, string placa) => Command(store, push, request, placa, v => Interrogate(store, v, false)));
            command.MapGet("/Encendido/EncenderGPRS", (HttpRequest request, string placa) => Command(store, push, request, placa, v =>
            {
                var reached = Store.Bool(v["unit"], "gprs");
                if (reached)
                {
                    Drive(v, "Detenido-Ralenti", 1);
                }
                var result = new { placa = Store.Str(v, "serviceCode"), fecha = Store.Iso(DateTime.UtcNow), TiempoEspera = 10, AceptaSatelital = Store.Bool(v["unit"], "satellite"), Resultado = reached ? "OK" : "SinComunicacion" };
                return (reached, new { Accepted = reached ? 1 : 0, MensajeRespuesta = reached ? "Comando de encendido enviado" : "La unidad no responde por GPRS", ResultadoEncender = JsonSerializer.Serialize(result), EstadoEncendido = reached });
            }));
            command.MapGet("/Encendido/ValidarRespuesta", (HttpRequest request, string placa) => Command(store, push, request, placa, v => Validate(v, Store.Str(v, "state") != "Apagado")));
            command.MapGet("/Apagado/ValidarRespuesta", (HttpRequest request, string placa) => Command(store, push, request, placa, v => Validate(v, Store.Str(v, "state") == "Apagado")));
            command.MapGet("/Apagado/ApagarSatelital", (HttpRequest request, string placa) => Command(store, push, request, placa, v =>
            {
                var reached = Store.Bool(v["unit"], "satellite");
                if (reached)
                {
                    Drive(v, "Apagado", 0);
                }
                return (reached, new { Accepted = reached ? 1 : 0, MensajeRespuesta = reached ? "Comando de apagado enviado" : "La unidad no responde por satélite", EstadoApagado = reached });
            }));
            command.MapGet("/Apagado/ApagarGPRS", (HttpRequest request, string placa) =>
            {
                string eventJson;
                lock (store)
                {
                    var vehicle = store.Vehicle(placa);
                    var token = request.Headers.Authorization.ToString();
                    if (vehicle == null || token.Length == 0 || !store.CommandTokens.TryGetValue(placa, out var issued) || issued != token)
                    {
                        return Results.Unauthorized();
                    }
                    store.CommandTokens.Remove(placa);
                    Drive(vehicle, "Apagado", 0);
                    eventJson = Store.View(vehicle).ToJsonString();
                }
                push.Position(placa, eventJson);
                return Results.Json(new { Accepted = 1, MensajeRespuesta = "Comando de apagado enviado", EstadoApagado = true });
            });
        }

        /// <summary>A command on a vehicle of the caller's customer; when the unit was reached its new report is pushed.</summary>
        static IResult Command(Store store, Push push, HttpRequest request, string placa, Func<JsonObject, (bool Reached, object Answer)> run)
        {
            (bool Reached, object Answer) outcome;
            string eventJson;
            lock (store)
            {
                var caller = store.Caller(request);
                if (caller == null)
                {
                    return Results.Unauthorized();
                }
                var vehicle = store.Vehicles(caller).FirstOrDefault(v => Store.Same(Store.Str(v, "serviceCode"), placa));
                if (vehicle == null)
                {
                    return Results.NotFound();
                }
                outcome = run(vehicle);
                eventJson = Store.View(vehicle).ToJsonString();
            }
            if (outcome.Reached)
            {
                push.Position(placa, eventJson);
            }
            return Results.Json(outcome.Answer);
        }

        static (bool, object) Interrogate(Store store, JsonObject vehicle, bool gprs)
        {
            var unit = vehicle["unit"];
            var left = (int)Store.Num(unit, "interrogations");
            var linked = Store.Bool(unit, gprs ? "gprs" : "satellite");
            var reached = linked && left > 0;
            string token = null;
            if (reached)
            {
                unit["interrogations"] = --left;
                Store.Touch(vehicle);
                token = Guid.NewGuid().ToString("N");
                store.CommandTokens[Store.Str(vehicle, "serviceCode")] = token;
            }
            var waitTime = gprs ? 10 : 30;
            var result = new
            {
                Resultado = reached ? "OK" : linked ? "SinInterrogaciones" : "SinComunicacion",
                InterrogacionesDisponibles = left,
                TiempoEspera = waitTime,
                AceptaSatelital = Store.Bool(unit, "satellite"),
                InterrogacionesPermitidas = (int)Store.Num(unit, "interrogationsAllowed"),
                Token = token,
            };
            var message = reached
                ? string.Format(CultureInfo.InvariantCulture, "{0}, {1} ({2:0.00000}, {3:0.00000})", Store.Str(vehicle, "address"), Store.Str(vehicle, "addressTown"), Store.Num(vehicle, "latitude"), Store.Num(vehicle, "longitude"))
                : linked ? "Sin interrogaciones disponibles" : "La unidad no responde";
            return (reached, new
            {
                Accepted = reached ? 1 : 0,
                MensajeRespuesta = message,
                ResultadoInterrogacion = JsonSerializer.Serialize(result),
                EstadoInterrogacion = reached,
                TiempoEspera = waitTime,
                AceptaSatelital = result.AceptaSatelital,
                InterrogacionesDisponibles = left,
            });
        }

        /// <summary>Whether the unit is in the state the command asked for.</summary>
        static (bool, object) Validate(JsonObject vehicle, bool done)
        {
            var result = new { placa = Store.Str(vehicle, "serviceCode"), fecha = Store.Iso(DateTime.UtcNow), TiempoEspera = 10, AceptaSatelital = Store.Bool(vehicle["unit"], "satellite"), Resultado = done };
            return (false, new { Accepted = 1, Respuesta = JsonSerializer.Serialize(result) });
        }

        static void Drive(JsonObject vehicle, string state, int ignition)
        {
            vehicle["state"] = state;
            vehicle["ignition"] = ignition;
            vehicle["speed"] = 0;
            Store.Touch(vehicle);
        }

        /// <summary>
        /// The vehicle's trip of the day in data.json, laid on the date asked for: one report per
        /// segment, its points spread over the segment's time, and a stop for each still one.
        /// </summary>
        static JsonArray Trip(Store store, JsonObject vehicle, string fecha, int difference)
        {
            var serviceCode = Store.Str(vehicle, "serviceCode");
            var segments = store.Data["trips"]?[serviceCode]?.AsArray();
            if (segments == null || !DateTime.TryParseExact(fecha, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var day))
            {
                return new JsonArray();
            }
            string Local(DateTime time) => time.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
            var reports = new JsonArray();
            foreach (var segment in segments)
            {
                var start = day + TimeSpan.Parse(Store.Str(segment, "start"), CultureInfo.InvariantCulture);
                var end = day + TimeSpan.Parse(Store.Str(segment, "end"), CultureInfo.InvariantCulture);
                var span = end - start;
                var state = Store.Str(segment, "state");
                var moving = state == "EN MOVIMIENTO";
                var ignition = moving || Store.Num(segment, "stopType") == 1 ? 1 : 0;
                var points = segment["points"].AsArray();
                var events = new JsonArray();
                for (var i = 0; i < points.Count; i++)
                {
                    var time = start + span * i / Math.Max(1, points.Count - 1);
                    events.Add(new JsonObject
                    {
                        ["Placa"] = serviceCode,
                        ["Latitud"] = points[i][0].DeepClone(),
                        ["Longitud"] = points[i][1].DeepClone(),
                        ["FechaGeneracion"] = Local(time),
                        ["FechaGeneracionGMT"] = Local(time.AddHours(difference)),
                        ["Direccion"] = Store.Str(segment, i == points.Count - 1 ? "to" : "from"),
                        ["Departamento"] = string.Empty,
                        ["Municipio"] = Store.Str(vehicle, "addressTown"),
                        ["Velocidad"] = points[i][2].DeepClone(),
                        ["Odometro"] = 0,
                        ["Distancia"] = 0,
                        ["Encendido"] = ignition,
                        ["Sentido_String"] = Store.Str(vehicle, "heading"),
                        ["CodigoEvento"] = (i + 1).ToString(CultureInfo.InvariantCulture),
                    });
                }
                var minutes = $"{(int)span.TotalMinutes} min";
                var stops = new JsonArray();
                if (!moving)
                {
                    stops.Add(new JsonObject { ["FormatoTiempoString"] = minutes, ["Tiempo"] = span.ToString(@"hh\:mm\:ss"), ["TipoDetenido"] = (int)Store.Num(segment, "stopType"), ["Ignicion"] = ignition });
                }
                reports.Add(new JsonObject
                {
                    ["Placa"] = serviceCode,
                    ["Estado"] = state,
                    ["DireccionInicial"] = Store.Str(segment, "from"),
                    ["DireccionFinal"] = Store.Str(segment, "to"),
                    ["FechaInicial"] = Local(start),
                    ["FechaFinal"] = Local(end),
                    ["Tiempo"] = span.ToString(@"hh\:mm\:ss"),
                    ["TiempoTs"] = minutes,
                    ["Distancia"] = Store.Str(segment, "distance"),
                    ["TiempoTm"] = span.TotalMinutes,
                    ["Encendido"] = ignition,
                    ["Eventos"] = events,
                    ["EventoDetenidos"] = stops,
                });
            }
            return new JsonArray(reports);
        }

        /// <summary>
        /// Alarms come in groups (data.json "alarms"), each of one vehicle and kind, seen by the
        /// users of the vehicle's customer. The status is the app's AlarmStatus number: New while
        /// open, Attend once attended; attended and deleted groups leave the user's list.
        /// </summary>
        static void MapAlarms(WebApplication app, Store store, Push push)
        {
            var alarm = app.MapGroup("/alarm/api");
            alarm.MapGet("/v2/Alarm/groupalarmbyuser", (string userName) =>
            {
                lock (store)
                {
                    var user = store.User(userName);
                    var groups = store.Items("alarms")
                        .Where(g => user != null && !Store.Bool(g, "deleted") && Store.Num(g, "status") != AlarmAttended && Store.Num(store.Vehicle(Store.Str(g, "serviceCode")), "customerId") == Store.Num(user, "customerId"))
                        .OrderByDescending(g => Store.Str(g["alarms"].AsArray().Last(), "EventDate"), StringComparer.Ordinal);
                    return Results.Json(new JsonArray(groups.Select(g => (JsonNode)AlarmView(g)).ToArray()));
                }
            });
            alarm.MapGet("/v2/Alarm/groupalarmbyid", (string id) =>
            {
                lock (store)
                {
                    var group = Find(store, id);
                    return group == null ? Results.NotFound() : Results.Json(AlarmView(group));
                }
            });

            // The first user to attend a group wins; later ones are told who did.
            alarm.MapPost("/v2/Alarm/attend", async (HttpRequest request) =>
            {
                var body = await Store.Body(request);
                lock (store)
                {
                    var group = Find(store, Store.Str(body["Alarms"]?.AsArray().FirstOrDefault(), "AlarmId"));
                    if (group == null)
                    {
                        return Results.Json(new { isAttend = false });
                    }
                    if (Store.Num(group, "status") == AlarmAttended)
                    {
                        var attendant = Store.Str(group, "userName");
                        return Results.Json(new { isAttend = true, businessName = Store.Str(store.User(attendant), "businessName"), user = attendant, message = "La alarma ya fue atendida" });
                    }
                    var userName = Store.Str(body, "UserName");
                    var now = DateTime.UtcNow;
                    group["status"] = AlarmAttended;
                    group["comment"] = Store.Str(body, "Comment");
                    group["userName"] = userName;
                    group["lastModified"] = Store.Iso(now);
                    var users = store.Watchers(Store.Str(group, "serviceCode"));
                    var message = new
                    {
                        alarms = group["alarms"].AsArray().Select(a => Store.Str(a, "AlarmId")).ToList(),
                        status = new { comment = Store.Str(group, "comment"), userName, lastModified = now, status = AlarmAttended },
                        users,
                        source = "platform",
                    };
                    var answer = new { isAttend = true, businessName = Store.Str(store.User(userName), "businessName"), user = userName, message = (string)null };
                    push.Attended(users, message);
                    return Results.Json(answer);
                }
            });
            alarm.MapPost("/v2/Alarm/read", async (HttpRequest request) => Mark(store, await Store.Body(request), "read"));
            alarm.MapPost("/Alarm/delete", async (HttpRequest request) => Mark(store, await Store.Body(request), "deleted"));

            // Each user's push choice per alarm type; a type never set is on.
            alarm.MapGet("/v2/Alarm/typesalarms", (string cultureName, string userName) =>
            {
                lock (store)
                {
                    var english = Store.Same(cultureName, "English");
                    var choices = store.User(userName)?["notifications"];
                    return Results.Json(store.Items("alarmTypes").Select(t => new
                    {
                        Id = (int)Store.Num(t, "Id"),
                        Title = Store.Str(t, english ? "TitleEnglish" : "Title"),
                        Description = Store.Str(t, english ? "DescriptionEnglish" : "Description"),
                        IsEnabledPushNotification = choices?[Store.Str(t, "Id")] == null || Store.Bool(choices, Store.Str(t, "Id")),
                    }).ToList());
                }
            });
            alarm.MapPut("/v2/Alarm/userNotification", async (HttpRequest request) =>
            {
                var body = await Store.Body(request);
                lock (store)
                {
                    var user = store.User(Store.Str(body, "UserName"));
                    if (user == null)
                    {
                        return Results.NotFound();
                    }
                    user["notifications"][Store.Str(body, "AlarmTypeId")] = Store.Bool(body, "IsEnabledPushNotification");
                    return Results.Json(true);
                }
            });
        }

        static JsonObject Find(Store store, string alarmId) =>
            store.Items("alarms").FirstOrDefault(g => g["alarms"].AsArray().Any(a => Store.Same(Store.Str(a, "AlarmId"), alarmId)));

        /// <summary>Sets a flag on the groups of the ids in AlarmsId; answers 200 with no body.</summary>
        static IResult Mark(Store store, JsonNode body, string flag)
        {
            lock (store)
            {
                foreach (var id in body["AlarmsId"]?.AsArray() ?? new JsonArray())
                {
                    var group = Find(store, id?.ToString());
                    if (group != null)
                    {
                        group[flag] = true;
                    }
                }
            }
            return Results.Ok();
        }

        static JsonObject AlarmView(JsonObject group)
        {
            var alarms = group["alarms"].AsArray();
            JsonObject Point(JsonNode alarm)
            {
                var point = alarm.DeepClone().AsObject();
                point.Remove("CorrelationId");
                return point;
            }
            var last = alarms.Last();
            return new JsonObject
            {
                ["ServiceCode"] = Store.Str(group, "serviceCode"),
                ["Description"] = Store.Str(group, "description"),
                ["EventDate"] = Store.Str(last, "EventDate"),
                ["Address"] = Store.Str(last, "Address"),
                ["Read"] = Store.Bool(group, "read"),
                ["TypeId"] = (int)Store.Num(group, "typeId"),
                ["AttentionRequired"] = Store.Bool(group, "attentionRequired"),
                ["Priority"] = (int)Store.Num(group, "priority"),
                ["QuantityChild"] = alarms.Count,
                ["Detail"] = new JsonObject { ["First"] = Point(alarms.First()), ["Last"] = Point(last), ["Alarms"] = alarms.DeepClone() },
                ["DetailStatus"] = new JsonObject
                {
                    ["Comment"] = Store.Str(group, "comment"),
                    ["UserName"] = Store.Str(group, "userName"),
                    ["LastModified"] = group["lastModified"]?.DeepClone(),
                    ["Status"] = (int)Store.Num(group, "status"),
                },
            };
        }
    }
}
