// Stand-in for every server the app calls (stubs/Server), on 127.0.0.1 only: the vendor's HTTP
// services, one path prefix each (see Settings.GetTestSettings("local")), the two SignalR hubs,
// the token server (a plain sign-in stand-in), Google's web APIs (computed from the request) and
// PlaceToPay (billing: every invoice stays unpaid). Data comes from data.json beside it, kept in
// memory. Not the vendors' code: written from the app's repositories and entities.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Alteza.Mobile.Server
{
    public static class Program
    {
        public static void Main(string[] args) => Build(args).Run();

        /// <summary>
        /// The port is --port, else ALTEZA_LOCAL_PORT, else 5080; 0 takes a free port, which
        /// app.Urls gives once the app has started.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            var port = int.Parse(builder.Configuration["port"] ?? Environment.GetEnvironmentVariable("ALTEZA_LOCAL_PORT") ?? "5080");
            builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(IPAddress.Loopback, port));
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.AddSignalR();
            builder.Services.AddSingleton(new Store(Path.Combine(AppContext.BaseDirectory, "data.json")));
            builder.Services.AddSingleton<Push>();

            var app = builder.Build();
            var store = app.Services.GetRequiredService<Store>();
            var push = app.Services.GetRequiredService<Push>();
            app.UseWebSockets();
            app.MapHub<LocationTracking>("/pusher/LocationTracking");
            app.MapHub<AlarmsHub>("/alarmspusher/AlarmsHub");
            AccountRoutes.Map(app, store);
            FleetRoutes.Map(app, store, push);
            ServiceRoutes.Map(app, store);
            TrafficRoutes.Map(app, store);
            MapTestHooks(app, store, push);
            return app;
        }

        /// <summary>
        /// Test hooks, for tests only; the app never calls them. They do what the outside world
        /// would: a unit reports a position, a unit raises an alarm, a customer pays an invoice.
        /// </summary>
        static void MapTestHooks(WebApplication app, Store store, Push push)
        {
            // Body: {latitude, longitude, speed?, state?, ignition?, address?, heading?}. The
            // vehicle's event is pushed to the clients following it.
            app.MapPost("/test/vehicles/{serviceCode}/position", async (HttpRequest request, string serviceCode) =>
            {
                var body = await Store.Body(request);
                string eventJson;
                lock (store)
                {
                    var vehicle = store.Vehicle(serviceCode);
                    if (vehicle == null)
                    {
                        return Results.NotFound();
                    }
                    foreach (var key in new[] { "latitude", "longitude", "speed", "state", "ignition", "address", "addressTown", "heading" })
                    {
                        if (body[key] != null)
                        {
                            vehicle[key] = body[key].DeepClone();
                        }
                    }
                    Store.Touch(vehicle);
                    eventJson = Store.View(vehicle).ToJsonString();
                }
                push.Position(serviceCode, eventJson);
                return Results.Text(eventJson, "application/json");
            });

            // Body: {serviceCode, typeId?, description?, address?, latitude?, longitude?,
            // attentionRequired?, priority?}. Answers {alarmId}; the alarm is pushed to its users.
            app.MapPost("/test/alarms", async (HttpRequest request) =>
            {
                var body = await Store.Body(request);
                object message;
                List<string> users;
                string alarmId = Guid.NewGuid().ToString();
                lock (store)
                {
                    var vehicle = store.Vehicle(Store.Str(body, "serviceCode"));
                    if (vehicle == null)
                    {
                        return Results.NotFound();
                    }
                    var serviceCode = Store.Str(vehicle, "serviceCode");
                    var typeId = body["typeId"] != null ? (int)Store.Num(body, "typeId") : 1;
                    var type = store.Items("alarmTypes").FirstOrDefault(t => Store.Num(t, "Id") == typeId);
                    var description = Store.Str(body, "description") ?? Store.Str(type, "Title") ?? "Alarma";
                    var latitude = body["latitude"] != null ? Store.Num(body, "latitude") : Store.Num(vehicle, "latitude");
                    var longitude = body["longitude"] != null ? Store.Num(body, "longitude") : Store.Num(vehicle, "longitude");
                    var address = Store.Str(body, "address") ?? Store.Str(vehicle, "address");
                    var now = DateTime.UtcNow;
                    var child = new JsonObject(Store.Options)
                    {
                        ["AlarmId"] = alarmId,
                        ["CorrelationId"] = Guid.NewGuid().ToString(),
                        ["EventDate"] = Store.Iso(now),
                        ["Address"] = address,
                        ["Coordinates"] = new JsonObject(Store.Options) { ["Latitude"] = latitude, ["Longitude"] = longitude },
                    };

                    // An alarm joins the open group of its vehicle and description, as the
                    // alarm server groups them.
                    var group = store.Items("alarms").FirstOrDefault(g => Store.Same(Store.Str(g, "serviceCode"), serviceCode)
                        && Store.Str(g, "description") == description && Store.Num(g, "status") != FleetRoutes.AlarmAttended && !Store.Bool(g, "deleted"));
                    if (group == null)
                    {
                        group = new JsonObject(Store.Options)
                        {
                            ["serviceCode"] = serviceCode,
                            ["description"] = description,
                            ["typeId"] = typeId,
                            ["priority"] = body["priority"] != null ? (int)Store.Num(body, "priority") : 1,
                            ["attentionRequired"] = body["attentionRequired"] == null || Store.Bool(body, "attentionRequired"),
                            ["status"] = FleetRoutes.AlarmNew,
                            ["alarms"] = new JsonArray(),
                        };
                        store.Data["alarms"].AsArray().Add(group);
                    }
                    group["read"] = false;
                    group["alarms"].AsArray().Add(child);
                    users = store.Watchers(serviceCode);
                    message = new
                    {
                        address,
                        attentionRequired = Store.Bool(group, "attentionRequired"),
                        customerId = (int)Store.Num(vehicle, "customerId"),
                        description,
                        eventCode = typeId,
                        eventDate = now,
                        alarmId,
                        location = new { latitude, longitude },
                        messages = description,
                        serviceCode,
                        title = description,
                        type = new { id = typeId, name = Store.Str(type, "Title") ?? description },
                        typeName = Store.Str(type, "Title") ?? description,
                        users,
                        correlationId = Store.Str(child, "CorrelationId"),
                        priority = (int)Store.Num(group, "priority"),
                    };
                }
                push.Alarm(users, message);
                return Results.Json(new { alarmId });
            });

            // Marks an invoice paid, as the payment platform would once a customer paid it.
            app.MapPost("/test/invoices/{docNum}/paid", (int docNum) =>
            {
                lock (store)
                {
                    var invoice = store.Items("accounts").SelectMany(a => a["invoices"].AsArray()).FirstOrDefault(i => Store.Num(i, "InvoiceDocNum") == docNum);
                    if (invoice == null)
                    {
                        return Results.NotFound();
                    }
                    invoice["paid"] = true;
                    return Results.Ok();
                }
            });
        }
    }
}
