// Stand-in routes (stubs/Server) of the vendor's traffic-control API: the routes assigned to
// vehicles, one trip each, their states and their history (data.json "trafficRoutes"). It takes
// no token, as the app calls it. Written from the app's repositories and entities.
using System;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Alteza.Mobile.Server
{
    /// <summary>
    /// A vehicle has one unfinished route at a time, and a route has to go somewhere else than
    /// where it starts. Finishing a route dates its end once. Dates go out in UTC with no offset;
    /// the finished list is filtered on the end date.
    /// </summary>
    public static class TrafficRoutes
    {
        public static void Map(WebApplication app, Store store)
        {
            var route = app.MapGroup("/trafficcontrol/api/Route");
            route.MapPost("", async (HttpRequest request) =>
            {
                var body = await Store.Body(request);
                lock (store)
                {
                    var serviceCode = Store.Str(body, "serviceCode");
                    var vehicle = store.Vehicle(serviceCode);
                    if (vehicle == null || Store.Str(vehicle, "customerId") != Store.Str(body, "customerId"))
                    {
                        return Results.NotFound();
                    }
                    if (store.Items("trafficRoutes").Any(r => Store.Same(Store.Str(r, "serviceCode"), serviceCode) && r["endDate"] == null))
                    {
                        return Results.Conflict(new { message = "The vehicle already has a route" });
                    }
                    var start = body["startPoint"]?["Coordinates"]?.ToJsonString();
                    if (start == null || start == body["endPoint"]?["Coordinates"]?.ToJsonString())
                    {
                        return Results.BadRequest(new { message = "The route ends where it starts" });
                    }
                    var trip = new JsonObject
                    {
                        ["IdRoute"] = "R-" + store.NextId++,
                        ["IdTrip"] = "T-" + store.NextId++,
                        ["serviceCode"] = Store.Str(vehicle, "serviceCode"),
                        ["customerId"] = Store.Num(vehicle, "customerId"),
                        ["user"] = Store.Str(body, "user"),
                        ["distance"] = Store.Num(body, "distance"),
                        ["duration"] = Store.Num(body, "duration"),
                        ["startPoint"] = Point(body["startPoint"]),
                        ["endPoint"] = Point(body["endPoint"]),
                        ["assignmentDate"] = Store.Iso(DateTime.UtcNow),
                        ["startDate"] = null,
                        ["arrivalDate"] = null,
                        ["endDate"] = null,
                    };
                    store.Data["trafficRoutes"].AsArray().Add(trip);
                    return Results.Json(Answer(trip), statusCode: StatusCodes.Status201Created);
                }
            });

            route.MapGet("/{routeId}/trip/{tripId}", (string routeId, string tripId) => Trip(store, routeId, tripId, trip => Results.Json(Answer(trip))));

            route.MapPut("/end-route", async (HttpRequest request) =>
            {
                var body = await Store.Body(request);
                return Trip(store, Store.Str(body, "idRoute"), Store.Str(body, "idTrip"), trip =>
                {
                    if (trip["endDate"] != null)
                    {
                        return Results.Conflict(new { message = "The route has already finished" });
                    }
                    trip["endDate"] = Store.Iso(DateTime.UtcNow);
                    return Results.Json(Answer(trip), statusCode: StatusCodes.Status201Created);
                });
            });

            // The state of each unfinished route of the customer: assigned, on its way, or arrived.
            route.MapGet("/{idClient:int}", (int idClient) =>
            {
                lock (store)
                {
                    return Results.Json(new JsonArray(store.Items("trafficRoutes").Where(r => Store.Num(r, "customerId") == idClient && r["endDate"] == null).Select(r => (JsonNode)new JsonObject
                    {
                        ["idRoute"] = Store.Str(r, "IdRoute"),
                        ["idTrip"] = Store.Str(r, "IdTrip"),
                        ["userName"] = Store.Str(r, "user"),
                        ["serviceCode"] = Store.Str(r, "serviceCode"),
                        ["state"] = r["arrivalDate"] != null ? "ARRIVED" : r["startDate"] != null ? "ON_ROUTE" : "ASSIGNED",
                    }).ToArray()));
                }
            });

            // The dates are "yyyy-MM-dd HH:mm:ss" in UTC; userId is the user's name, whose customer's
            // routes are listed.
            route.MapGet("/finished", (string startDate, string endDate, string userId, string serviceCode) =>
            {
                lock (store)
                {
                    var user = store.User(userId);
                    var from = Parse(startDate);
                    var to = Parse(endDate);
                    var finished = store.Items("trafficRoutes").Where(r => user != null && Store.Num(r, "customerId") == Store.Num(user, "customerId")
                        && Store.Same(Store.Str(r, "serviceCode"), serviceCode) && r["endDate"] != null
                        && Store.Date(r, "endDate") >= from && Store.Date(r, "endDate") <= to);
                    return Results.Json(new JsonArray(finished.OrderByDescending(r => Store.Date(r, "endDate")).Select(r => (JsonNode)new JsonObject
                    {
                        ["routeId"] = Store.Str(r, "IdRoute"),
                        ["tripId"] = Store.Str(r, "IdTrip"),
                        ["endDate"] = StepDate(r, "endDate"),
                        ["serviceCode"] = Store.Str(r, "serviceCode"),
                    }).ToArray()));
                }
            });

            route.MapGet("/{routeId}/trip/{tripId}/history", (string routeId, string tripId) => Trip(store, routeId, tripId, trip => Results.Json(new
            {
                routeId = Store.Str(trip, "IdRoute"),
                tripId = Store.Str(trip, "IdTrip"),
                endDate = StepDate(trip, "endDate"),
                assignmentDate = StepDate(trip, "assignmentDate"),
                startDate = StepDate(trip, "startDate"),
                arrivalDate = StepDate(trip, "arrivalDate"),
                startLocation = Store.Str(trip["startPoint"], "description"),
                endLocation = Store.Str(trip["endPoint"], "description"),
                serviceCode = Store.Str(trip, "serviceCode"),
                totalTimeInHours = trip["endDate"] == null || trip["startDate"] == null ? 0
                    : Math.Round((Store.Date(trip, "endDate") - Store.Date(trip, "startDate")).TotalHours, 2),
            })));
        }

        static IResult Trip(Store store, string routeId, string tripId, Func<JsonObject, IResult> answer)
        {
            lock (store)
            {
                var trip = store.Items("trafficRoutes").FirstOrDefault(r => Store.Str(r, "IdRoute") == routeId && Store.Str(r, "IdTrip") == tripId);
                return trip == null ? Results.NotFound() : answer(trip);
            }
        }

        /// <summary>The route as it is assigned: the app reads its ids with capitals.</summary>
        static JsonObject Answer(JsonObject trip) => new JsonObject
        {
            ["id"] = Store.Str(trip, "IdTrip"),
            ["startPoint"] = trip["startPoint"].DeepClone(),
            ["endPoint"] = trip["endPoint"].DeepClone(),
            ["user"] = Store.Str(trip, "user"),
            ["customerId"] = Store.Num(trip, "customerId"),
            ["serviceCode"] = Store.Str(trip, "serviceCode"),
            ["distance"] = Store.Num(trip, "distance"),
            ["duration"] = Store.Num(trip, "duration"),
            ["IdRoute"] = Store.Str(trip, "IdRoute"),
            ["IdTrip"] = Store.Str(trip, "IdTrip"),
        };

        /// <summary>The app sends a point's keys capitalised.</summary>
        static JsonObject Point(JsonNode point) => new JsonObject
        {
            ["description"] = Store.Str(point, "Description"),
            ["street"] = Store.Str(point, "Street"),
            ["coordinates"] = point?["Coordinates"]?.DeepClone(),
        };

        static DateTime Parse(string date) =>
            DateTime.ParseExact(date ?? string.Empty, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);

        /// <summary>A step's UTC date without its offset, or null when the step has not happened.</summary>
        static string StepDate(JsonObject trip, string key) =>
            trip[key] == null ? null : Store.Date(trip, key).ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
    }
}
