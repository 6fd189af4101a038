// Stand-in routes (stubs/Server) of the billing API and PlaceToPay (a billing service: every
// invoice stays unpaid here; only the test hook marks one paid), the safe-trip API and its table
// storage, the vendor's places proxy and Google's web APIs (answers computed from the request:
// straight-line directions, the address of a place or vehicle close by or else the coordinates,
// the path as the road, places matched by name in data.json). Written from the app's repositories
// and entities.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Alteza.Mobile.Server
{
    public static class ServiceRoutes
    {
        public static void Map(WebApplication app, Store store)
        {
            MapBilling(app, store);
            MapSafetyRoute(app, store);
            MapGoogle(app, store);
        }

        /// <summary>The invoice routes take the raw sign-in token; the customer is the token's.</summary>
        static void MapBilling(WebApplication app, Store store)
        {
            var invoice = app.MapGroup("/invoice/api/v1/Invoice");
            invoice.MapGet("/GetInvoice", (HttpRequest request) => FleetRoutes.Fleet(store, request, caller =>
            {
                var account = Account(store, caller);
                return account == null ? Results.NotFound() : Results.Json(Statement(account, Store.Host(request)));
            }));

            // Opens a checkout session for the pending invoices asked for; it only shows them.
            invoice.MapPost("/ProcessInvoice", async (HttpRequest request) =>
            {
                var body = await Store.Body(request);
                return FleetRoutes.Fleet(store, request, caller =>
                {
                    var asked = (body["Invoices"]?.AsArray() ?? new JsonArray()).Select(i => Store.Str(i, "InvoiceDocNum")).ToList();
                    var pending = Account(store, caller)?["invoices"].AsArray()
                        .Where(i => !Store.Bool(i, "paid") && asked.Contains(Store.Str(i, "InvoiceDocNum"))).ToList() ?? new List<JsonNode>();
                    var date = Store.Iso(DateTime.UtcNow);
                    if (pending.Count == 0)
                    {
                        return Results.Json(new { processUrl = string.Empty, requestId = 0, status = new { date, message = "No hay facturas pendientes por pagar", reason = "XN", status = "REJECTED" } });
                    }
                    var requestId = store.NextId++;
                    store.Payments[requestId] = pending;
                    return Results.Json(new
                    {
                        processUrl = $"{Store.Host(request)}/placetopay/web/session/{requestId}",
                        requestId,
                        status = new { date, message = "La petición se ha procesado correctamente", reason = "PC", status = "OK" },
                    });
                });
            });
            invoice.MapGet("/GetShowMessageSuspension", (string type) => AccountRoutes.Read(store, () =>
            {
                var message = store.Data["suspensionMessage"].DeepClone();
                message["Type"] = type;
                return message;
            }));

            // The pages the app opens in a browser: a checkout session and an invoice.
            app.MapGet("/placetopay/web/session/{requestId}", (int requestId) =>
            {
                lock (store)
                {
                    if (!store.Payments.TryGetValue(requestId, out var invoices))
                    {
                        return Results.NotFound();
                    }
                    var rows = string.Concat(invoices.Select(i =>
                        $"<li>{Store.Str(i, "InvoiceDocNum")}: {Store.Num(i, "InvoiceTotal").ToString(CultureInfo.InvariantCulture)} ({(Store.Bool(i, "paid") ? "APPROVED" : "PENDING")})</li>"));
                    return Results.Content($"<html><body><h1>PlaceToPay {requestId}</h1><ul>{rows}</ul></body></html>", "text/html");
                }
            });
            app.MapGet("/invoice/ui/invoice/{docNum}", (int docNum) =>
            {
                lock (store)
                {
                    var invoice = store.Items("accounts").SelectMany(a => a["invoices"].AsArray()).FirstOrDefault(i => Store.Num(i, "InvoiceDocNum") == docNum);
                    return invoice == null ? Results.NotFound()
                        : Results.Content($"<html><body><h1>{docNum}</h1><p>{Store.Num(invoice, "InvoiceTotal").ToString(CultureInfo.InvariantCulture)}</p></body></html>", "text/html");
                }
            });
        }

        static JsonObject Account(Store store, JsonObject caller) =>
            store.Items("accounts").FirstOrDefault(a => Store.Num(a, "customerId") == Store.Num(caller, "customerId"));

        /// <summary>The account statement: the invoices still unpaid and their totals. None is ever
        /// pending (a payment in process): the checkout sessions here are never paid.</summary>
        static object Statement(JsonObject account, string host)
        {
            var today = DateTime.UtcNow.Date;
            var pending = account["invoices"].AsArray().Where(i => !Store.Bool(i, "paid")).ToList();
            return new
            {
                Address = Store.Str(account, "Address"),
                CardCode = Store.Str(account, "CardCode"),
                CardName = Store.Str(account, "CardName"),
                TipoDoc = Store.Str(account, "TipoDoc"),
                IsProcesed = false,
                TotalInvoice = pending.Sum(i => Store.Num(i, "InvoiceTotal")),
                DueDate = pending.Count > 0 ? pending.Min(i => Store.Date(i, "DueDate")) : today,
                DaysForSuspension = pending.Count > 0 ? Math.Max(0, (pending.Min(i => Store.Date(i, "SuspensionDate")) - today).Days) : 0,
                SapPaymentInvoices = pending.Select(i => new
                {
                    DaysPastDue = Math.Max(0, (today - Store.Date(i, "DueDate")).Days),
                    DocDate = Store.Date(i, "DocDate"),
                    DueDate = Store.Date(i, "DueDate"),
                    InvoiceDocNum = (int)Store.Num(i, "InvoiceDocNum"),
                    InvoiceTotal = Store.Num(i, "InvoiceTotal"),
                    IsPending = false,
                    SuspensionDate = Store.Date(i, "SuspensionDate"),
                    PublicDisplay = $"{host}/invoice/ui/invoice/{Store.Str(i, "InvoiceDocNum")}",
                }).ToList(),
            };
        }

        /// <summary>
        /// Safe trips of the caller's customer (data.json "safetyRoutes"), with the Keycloak access
        /// token. A trip is active until deactivated; a vehicle has one active trip at a time.
        /// </summary>
        static void MapSafetyRoute(WebApplication app, Store store)
        {
            var safety = app.MapGroup("/safetyroute/api");
            safety.MapGet("/v1/Access", (HttpRequest request, string user) => FleetRoutes.Fleet(store, request, caller =>
                Results.Json(store.User(user)?["safetyRoute"]?.DeepClone() ?? new JsonObject { ["UserAccess"] = false, ["ProductVersion"] = string.Empty })));

            // lastSafetyRoute with a plate gives that vehicle's latest trip, active or not;
            // otherwise the active trips, of one plate when it is given.
            safety.MapGet("/v2/SafetyRoute", (HttpRequest request, string serviceCode, bool? lastSafetyRoute) => FleetRoutes.Fleet(store, request, caller =>
            {
                var routes = Trips(store, caller).Where(r => string.IsNullOrEmpty(serviceCode) || Store.Same(Store.Str(r, "ServiceCode"), serviceCode));
                routes = lastSafetyRoute == true && !string.IsNullOrEmpty(serviceCode)
                    ? routes.OrderByDescending(r => Store.Num(r, "Id")).Take(1)
                    : routes.Where(r => Store.Str(r, "Status") != "Deactivated");
                return Results.Json(new JsonArray(routes.Select(r => r.DeepClone()).ToArray()));
            }));
            safety.MapPost("/v2/SafetyRoute", async (HttpRequest request) =>
            {
                var body = (await Store.Body(request)).AsObject();
                return FleetRoutes.Fleet(store, request, caller =>
                {
                    var serviceCode = Store.Str(body, "ServiceCode");
                    if (!store.Vehicles(caller).Any(v => Store.Same(Store.Str(v, "serviceCode"), serviceCode)))
                    {
                        return Results.NotFound();
                    }
                    if (Trips(store, caller).Any(r => Store.Same(Store.Str(r, "ServiceCode"), serviceCode) && Store.Str(r, "Status") != "Deactivated"))
                    {
                        return Results.Json(new { message = "The vehicle already has an active safety route" }, statusCode: 409);
                    }
                    body["Id"] = store.NextId++;
                    body["ClientId"] = Store.Str(caller, "customerId");
                    body["Status"] = "Active";
                    store.Data["safetyRoutes"].AsArray().Add(body);
                    return Results.Json(body.DeepClone());
                });
            });
            safety.MapDelete("/v2/SafetyRoute/{serviceCode}", (HttpRequest request, string serviceCode) => FleetRoutes.Fleet(store, request, caller =>
            {
                var active = Trips(store, caller).Where(r => Store.Same(Store.Str(r, "ServiceCode"), serviceCode) && Store.Str(r, "Status") != "Deactivated").ToList();
                active.ForEach(r => r["Status"] = "Deactivated");
                return active.Count == 0 ? Results.NotFound() : Results.Json(true);
            }));

            // Configuration goes out as JSON text, as the app reads it.
            safety.MapGet("/v1/NotificationSettings", (HttpRequest request) => FleetRoutes.Fleet(store, request, caller =>
                Results.Json(new JsonArray(store.Items("safetyNotifications").Select(n =>
                {
                    var setting = n.DeepClone().AsObject();
                    setting["Configuration"] = setting["Configuration"]?.ToJsonString();
                    return (JsonNode)setting;
                }).ToArray()))));

            // Table storage of the onboarding flags: RegisterTourAccess(PartitionKey='user',RowKey='feature').
            app.MapGet("/storage/{entity}", (string entity) =>
            {
                lock (store)
                {
                    return store.Onboarding.TryGetValue(TableKey(entity), out var row) ? Results.Json(row.DeepClone()) : Results.NotFound();
                }
            });
            app.MapPut("/storage/{entity}", async (HttpRequest request, string entity) =>
            {
                var body = await Store.Body(request);
                lock (store)
                {
                    store.Onboarding[TableKey(entity)] = body;
                }
                return Results.NoContent();
            });
        }

        static IEnumerable<JsonObject> Trips(Store store, JsonObject caller) =>
            store.Items("safetyRoutes").Where(r => Store.Str(r, "ClientId") == Store.Str(caller, "customerId"));

        static string TableKey(string entity)
        {
            var match = Regex.Match(entity, @"PartitionKey='([^']*)',RowKey='([^']*)'");
            return match.Success ? match.Groups[1].Value + "|" + match.Groups[2].Value : entity;
        }

        static void MapGoogle(WebApplication app, Store store)
        {
            app.MapGet("/googleproxy/api/place/complete", (string input) => AccountRoutes.Read(store, () => Predictions(store, input)));
            app.MapPost("/googleproxy/api/place/search", async (HttpRequest request) =>
            {
                var body = await Store.Body(request);
                return AccountRoutes.Read(store, () => Predictions(store, Store.Str(body, "Input")));
            });

            app.MapGet("/google/maps/api/directions/json", (string origin, string destination) =>
            {
                lock (store)
                {
                    var from = Resolve(store, origin);
                    var to = Resolve(store, destination);
                    if (from == null || to == null)
                    {
                        return Results.Json(new { status = "NOT_FOUND", routes = Array.Empty<object>() });
                    }
                    // No road reaches a place marked "offRoad" (an island).
                    if (store.Items("places").Any(p => Store.Bool(p, "offRoad") && Distance(to.Value.Lat, to.Value.Lng, Store.Num(p, "lat"), Store.Num(p, "lng")) < 1000))
                    {
                        return Results.Json(new { status = "ZERO_RESULTS", routes = Array.Empty<object>() });
                    }
                    var meters = (int)Distance(from.Value.Lat, from.Value.Lng, to.Value.Lat, to.Value.Lng);
                    // Duration here is the straight-line distance at a fixed 40 km/h (for example
                    // 1000 m gives 90 s and the text "1 mins"), whereas Google's Directions API
                    // times the drive along real roads.
                    var seconds = (int)(meters / (40000.0 / 3600));
                    var distance = new { text = (meters / 1000.0).ToString("0.0", CultureInfo.InvariantCulture) + " km", value = meters };
                    var duration = new { text = Math.Max(1, seconds / 60) + " mins", value = seconds };
                    var start = new { lat = from.Value.Lat, lng = from.Value.Lng };
                    var end = new { lat = to.Value.Lat, lng = to.Value.Lng };
                    // Each route in this stub has this one leg, with a single step from start to
                    // end and no polyline; Google's legs carry turn-by-turn steps with encoded
                    // polylines.
                    var leg = new
                    {
                        distance,
                        duration,
                        start_address = from.Value.Address,
                        end_address = to.Value.Address,
                        start_location = start,
                        end_location = end,
                        steps = new[] { new { distance, duration, start_location = start, end_location = end } },
                    };
                    return Results.Json(new { status = "OK", routes = new[] { new { legs = new[] { leg } } } });
                }
            });

            app.MapGet("/google/maps/api/geocode/json", (string latlng, string placeid) =>
            {
                lock (store)
                {
                    // A latlng with no known address within 100 meters gets its own coordinates
                    // back as the address in this stub, whereas Google's reverse geocoding names a
                    // real street address.
                    var point = latlng != null ? Near(store, latlng) ?? Resolve(store, latlng) : Place(store, placeid);
                    if (point == null)
                    {
                        return Results.Json(new { status = "ZERO_RESULTS", results = Array.Empty<object>() });
                    }
                    var (lat, lng, address, id) = point.Value;
                    // This stub returns exactly one result with no address_components; Google's
                    // Geocoding API returns address_components in each result and often several
                    // results for one latlng.
                    var result = new
                    {
                        formatted_address = address,
                        place_id = id,
                        types = new[] { latlng != null ? "street_address" : "establishment" },
                        geometry = new
                        {
                            location = new { lat, lng },
                            viewport = new { northeast = new { lat = lat + 0.001, lng = lng + 0.001 }, southwest = new { lat = lat - 0.001, lng = lng - 0.001 } },
                        },
                    };
                    return Results.Json(new { status = "OK", results = new[] { result } });
                }
            });

            // path is "lat,lng|lat,lng|..."; the points given are the road.
            app.MapGet("/roads/v1/snapToRoads", (string path) =>
            {
                var points = (path ?? string.Empty).Split('|', StringSplitOptions.RemoveEmptyEntries).Select(p => Coordinates(p)).ToList();
                // Points come back where they were sent, with placeId left empty, while Google's
                // Roads API moves each point onto the nearest road and gives that road segment's
                // place ID.
                return Results.Json(new
                {
                    snappedPoints = points.Select((p, i) => new { location = new { latitude = p?.Lat ?? 0, longitude = p?.Lng ?? 0 }, originalIndex = i, placeId = string.Empty }).Where(p => points[p.originalIndex] != null),
                });
            });
        }

        /// <summary>The places of data.json whose name or address holds the text, accents and case aside.</summary>
        static JsonObject Predictions(Store store, string input)
        {
            var text = (input ?? string.Empty).Trim();
            var compare = CultureInfo.InvariantCulture.CompareInfo;
            var options = CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace;
            var predictions = new JsonArray();
            foreach (var place in store.Items("places"))
            {
                var description = Store.Str(place, "name") + ", " + Store.Str(place, "address");
                var offset = text.Length == 0 ? -1 : compare.IndexOf(description, text, options);
                if (offset < 0)
                {
                    continue;
                }
                predictions.Add(new JsonObject
                {
                    ["description"] = description,
                    ["id"] = Store.Str(place, "placeId"),
                    ["place_id"] = Store.Str(place, "placeId"),
                    ["reference"] = Store.Str(place, "placeId"),
                    ["matched_substrings"] = new JsonArray(new JsonObject { ["offset"] = offset, ["length"] = text.Length }),
                    ["terms"] = new JsonArray(
                        new JsonObject { ["offset"] = 0, ["value"] = Store.Str(place, "name") },
                        new JsonObject { ["offset"] = Store.Str(place, "name").Length + 2, ["value"] = Store.Str(place, "address") }),
                    ["types"] = new JsonArray("establishment"),
                });
            }
            return new JsonObject { ["status"] = predictions.Count > 0 ? "OK" : "ZERO_RESULTS", ["predictions"] = predictions };
        }

        static (double Lat, double Lng)? Coordinates(string text)
        {
            var match = Regex.Match(WebUtility.UrlDecode(text ?? string.Empty), @"^\s*(-?\d+(?:\.\d+)?)\s*,\s*(-?\d+(?:\.\d+)?)\s*$");
            return match.Success
                ? (double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture), double.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture))
                : null;
        }

        /// <summary>"lat,lng" is its own address; any other text is looked up among the places.</summary>
        static (double Lat, double Lng, string Address, string Id)? Resolve(Store store, string text)
        {
            var point = Coordinates(text);
            if (point != null)
            {
                var address = string.Format(CultureInfo.InvariantCulture, "{0:0.00000}, {1:0.00000}", point.Value.Lat, point.Value.Lng);
                return (point.Value.Lat, point.Value.Lng, address, "latlng:" + address.Replace(" ", string.Empty));
            }
            var id = Store.Str(Predictions(store, text)["predictions"].AsArray().FirstOrDefault(), "place_id");
            if (id != null)
            {
                return Place(store, id);
            }
            var known = Known(store).FirstOrDefault(k => k.Names.Any(n => Plain(n) == Plain(text)));
            return known.Names == null ? null : (known.Lat, known.Lng, known.Address, known.Id);
        }

        /// <summary>The known address within 100 meters of "lat,lng", the nearest first.</summary>
        static (double Lat, double Lng, string Address, string Id)? Near(Store store, string latlng)
        {
            var point = Coordinates(latlng);
            var near = Known(store).Where(k => point != null && Distance(point.Value.Lat, point.Value.Lng, k.Lat, k.Lng) < 100)
                .OrderBy(k => Distance(point.Value.Lat, point.Value.Lng, k.Lat, k.Lng)).FirstOrDefault();
            return near.Names == null ? null : (point.Value.Lat, point.Value.Lng, near.Address, near.Id);
        }

        /// <summary>
        /// The addresses the stand-in knows, each with the texts that name it: the places, and
        /// the vehicles where they are now.
        /// </summary>
        static IEnumerable<(double Lat, double Lng, string Address, string Id, string[] Names)> Known(Store store) =>
            store.Items("places").Select(p => (Store.Num(p, "lat"), Store.Num(p, "lng"), Store.Str(p, "address"), Store.Str(p, "placeId"),
                    new[] { Store.Str(p, "name") + ", " + Store.Str(p, "address"), Store.Str(p, "address") }))
                .Concat(store.Items("vehicles").Where(v => !string.IsNullOrEmpty(Store.Str(v, "address"))).Select(v =>
                {
                    var address = Store.Str(v, "address") + ", " + Store.Str(v, "addressTown");
                    return (Store.Num(v, "latitude"), Store.Num(v, "longitude"), address, "vehicle:" + Store.Str(v, "serviceCode"), new[] { address });
                }));

        /// <summary>
        /// An address as the app sends it to the directions: only letters, digits, "_", "." and
        /// spaces are left, so "Calle 5 # 3-20, Bogotá" and "Calle 5  320 Bogot" are the same.
        /// </summary>
        static string Plain(string address) =>
            Regex.Replace(Regex.Replace(address ?? string.Empty, "[^a-zA-Z0-9_. ]+", string.Empty), @"\s+", " ").Trim().ToLowerInvariant();

        static (double Lat, double Lng, string Address, string Id)? Place(Store store, string placeId)
        {
            var place = store.Items("places").FirstOrDefault(p => Store.Str(p, "placeId") == placeId);
            return place == null ? null : (Store.Num(place, "lat"), Store.Num(place, "lng"), Store.Str(place, "address"), placeId);
        }

        /// <summary>Great-circle distance in meters.</summary>
        static double Distance(double lat1, double lng1, double lat2, double lng2)
        {
            double Radians(double degrees) => degrees * Math.PI / 180;
            var a = Math.Pow(Math.Sin(Radians(lat2 - lat1) / 2), 2) + Math.Cos(Radians(lat1)) * Math.Cos(Radians(lat2)) * Math.Pow(Math.Sin(Radians(lng2 - lng1) / 2), 2);
            return 6371000 * 2 * Math.Asin(Math.Sqrt(a));
        }
    }
}
