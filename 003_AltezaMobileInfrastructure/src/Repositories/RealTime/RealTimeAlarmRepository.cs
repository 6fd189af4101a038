/*
 * Keeps one SignalR hub connection over WebSockets and turns two kinds of server push into alarm
 * events for subscribers. Connect attaches the "ReceiveMessage" and "ReceiveAttendMessage"
 * handlers before it starts the connection. Register starts the connection if needed and then
 * sends the user name. The stored UserName is shared state that the Reconnected and Closed
 * handlers use to register again. After a close with an error, a loop on the main thread keeps
 * calling Connect at random delays until the connection is no longer Disconnected.
 */
namespace Alteza.Mobile.Infrastructure.Repositories.RealTime
{
    using System;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.SignalR.Client;
    using Alteza.Mobile.Infrastructure.Entities;
    using Alteza.Mobile.Infrastructure.Mappers;
    using Alteza.Mobile.Model.Alarm;
    using Alteza.Mobile.Model.Configuration;

    public class RealTimeAlarmRepository : IRealTimeAlarmRepository
    {
        private readonly HubConnection hubConnection;

        public RealTimeAlarmRepository(ISettings settings)
        {
            this.hubConnection = new HubConnectionBuilder()
                .WithUrl(settings.RealTimeAlarmHub, options =>
                    {
                        // SignalR allows skipping negotiation only when WebSockets is the sole
                        // transport, so these two options must stay together.
                        options.SkipNegotiation = true;
                        options.Transports = Microsoft.AspNetCore.Http.Connections.HttpTransportType.WebSockets;
                    })
                .WithAutomaticReconnect()
                .Build();

            // The client sends a keep-alive every minute and treats the server as lost after two
            // minutes with no message, which is twice the ping interval.
            this.hubConnection.ServerTimeout = new TimeSpan(0, 2, 0);
            this.hubConnection.KeepAliveInterval = new TimeSpan(0, 1, 0);
            this.hubConnection.Reconnected += this.HubConnection_Reconnected;
            this.hubConnection.Closed += this.HubConnection_Closed;
        }

        private string UserName { get; set; }

        /// <summary>
        /// Handlers are attached before StartAsync so no early push is missed. Calling Connect
        /// again is harmless because each Subscribe method removes its old handler first.
        /// </summary>
        public async Task Connect()
        {
            await this.SubscribeAlarmNew();
            await this.SubscribeAlarmUpdate();
            if (!this.IsConnected)
            {
                await this.hubConnection.StartAsync();
            }
        }

        public async Task Disconnect()
        {
            await this.hubConnection.StopAsync();
        }

        public async Task Register(string userName)
        {
            this.UserName = userName;

            // The value -1 marks success and ends the loop. Otherwise there are at most three
            // attempts, each followed by a one-second wait. If all three fail, the method returns
            // without error and without invoking Register.
            int retries = 0;
            while (retries < 3 && retries != -1)
            {
                if (!this.IsConnected)
                {
                    await this.hubConnection.StartAsync();
                }

                if (this.IsConnected)
                {
                    await this.hubConnection.InvokeAsync("Register", this.UserName);
                    retries = -1;
                }
                else
                {
                    retries++;
                    await Task.Delay(1000);
                }
            }
        }

        /// <summary>
        /// Connecting and Reconnecting also count as connected, so Connect and Register do not call
        /// StartAsync while an automatic reconnect is in progress.
        /// </summary>
        public bool IsConnected => this.hubConnection.State != HubConnectionState.Disconnected;

        public event NewAlarm OnEventAlarmNew;

        public event UpdateAlarm OnEventAlarmUpdate;

        private Task HubConnection_Closed(Exception arg)
        {
            try
            {
                // A null exception means the connection was stopped on request, for example
                // through Disconnect, so no reconnect loop is started.
                if (arg != null)
                {
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                    {
                        var counter = 0;
                        while (!this.IsConnected)
                        {
                            try
                            {
                                // Random.Next(0, 30) gives 0 to 29, so each attempt waits between
                                // 0 and 29 seconds.
                                await Task.Delay(new Random().Next(0, 30) * 1000);
                                await this.Connect();
                            }
                            #pragma warning disable 168
                            catch (Exception ex)
                            #pragma warning restore 168
                            {
                                counter += 1;
                            }
                        }

                        // The client registers again only if Register has been called before.
                        if (!string.IsNullOrEmpty(this.UserName))
                        {
                            await this.Register(this.UserName);
                        }
                    });
                }
            }
            #pragma warning disable 168
            catch (Exception ex)
            #pragma warning restore 168
            {
                // The handler calls itself again with the caught exception. Because that exception
                // is non-null, the reconnect loop is scheduled.
                return this.HubConnection_Closed(ex);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// An automatic reconnect gives the client a new connection, so Register runs again with
        /// the stored name. If that fails, the connection is stopped; a requested stop reports a
        /// null exception, so the Closed handler starts no retry loop.
        /// </summary>
        private Task HubConnection_Reconnected(string connectionId)
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await this.Register(this.UserName);
                }
                #pragma warning disable 168
                catch (Exception ex)
                #pragma warning restore 168
                {
                    Console.WriteLine(ex);
                    await this.hubConnection.StopAsync();
                }
            });
            return Task.CompletedTask;
        }

        private Task SubscribeAlarmNew()
        {
            // Removing the method first keeps a single handler however many times Connect runs.
            this.hubConnection.Remove("ReceiveMessage");
            this.hubConnection.On<object>("ReceiveMessage", response =>
            {
                try
                {
                    // The payload arrives untyped, so it is written back to JSON and read again as
                    // the typed response using camelCase names. Any failure is logged and
                    // swallowed, so one bad message does not affect later ones.
                    var objAlarm = JsonSerializer.Deserialize<AlarmMessageResponse>(JsonSerializer.Serialize(response), new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase });
                    var alarm = MapperAlarms.MapToEntity(objAlarm);
                    this.OnEventAlarmNew?.Invoke(alarm);
                }
                #pragma warning disable 168
                catch (Exception ex)
                #pragma warning restore 168
                {
                    Console.WriteLine(ex);
                }
            });
            return Task.CompletedTask;
        }

        private Task SubscribeAlarmUpdate()
        {
            this.hubConnection.Remove("ReceiveAttendMessage");
            this.hubConnection.On<object>("ReceiveAttendMessage", response =>
            {
                try
                {
                    // Attend messages also carry enum values as camelCase strings, so a string
                    // enum converter is added here.
                    var options = new JsonSerializerOptions
                    {
                        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
                        Converters = { new JsonStringEnumConverter(JsonNamingPolicy.CamelCase) },
                    };
                    var objAlarm = JsonSerializer.Deserialize<AlarmAttendMessageResponse>(JsonSerializer.Serialize(response), options);
                    var alarm = MapperAlarms.MapToEntity(objAlarm);
                    this.OnEventAlarmUpdate?.Invoke(alarm);
                }
                #pragma warning disable 168
                catch (Exception ex)
                #pragma warning restore 168
                {
                    Console.WriteLine(ex);
                }
            });
            return Task.CompletedTask;
        }
    }
}
