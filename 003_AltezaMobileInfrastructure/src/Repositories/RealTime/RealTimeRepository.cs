using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Infrastructure.Mappers;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Model.Vehicle;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Alteza.Mobile.Infrastructure.Repositories.RealTime
{
    public class RealTimeRepository : IRealTimeRepository
    {
        private readonly HubConnection hubConnection;
        private IEnumerable<string> serviceCodes;

        public event UpdateLocation OnUpdateLocation;

        public RealTimeRepository(ISettings settings)
        {
            // Connects straight over WebSockets; skipping negotiation only works with that single
            // transport, so adding another transport here requires dropping SkipNegotiation.
            hubConnection = new HubConnectionBuilder()
                .WithUrl(settings.RealTimeHub, o =>
                {
                    o.SkipNegotiation = true;
                    o.Transports = HttpTransportType.WebSockets;
                })
                .WithAutomaticReconnect()
                .Build();
            // ServerTimeout is kept at twice KeepAliveInterval, so one missed ping does not close
            // the connection.
            hubConnection.ServerTimeout = TimeSpan.FromMinutes(2);
            hubConnection.KeepAliveInterval = TimeSpan.FromMinutes(1);
            hubConnection.Reconnected += HubConnection_Reconnected;
            hubConnection.Closed += HubConnection_Closed;
        }
        public bool IsConnected => hubConnection.State != HubConnectionState.Disconnected;
        /// <summary>
        /// Registers the handler before starting, so no changedLocation message arriving right
        /// after start is lost. Each call replaces the handler, so OnUpdateLocation is raised once
        /// per message however often Connect runs.
        /// </summary>
        public async Task Connect()
        {
            hubConnection.Remove("changedLocation");
            hubConnection.On<string>("changedLocation", (response) =>
            {
                // A malformed payload is logged and dropped so one bad message does not break the
                // hub callback.
                try
                {
                    var vehicleUniversal = JsonConvert.DeserializeObject<EventVehicleResponse>(response);
                    EventModel vehicle = vehicleUniversal.MapToEntity();
                    OnUpdateLocation?.Invoke(vehicle);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
            });
            if (!IsConnected)
                await hubConnection.StartAsync();
        }
        public async Task Disconnect() => await hubConnection.StopAsync();
        /// <summary>
        /// Tries at most three times, one second apart; -1 marks success and ends the loop. If all
        /// three attempts fail it returns silently without registering.
        /// </summary>
        public async Task Register(IEnumerable<string> serviceCodes)
        {
            var retries = 0;
            while (retries < 3 && retries != -1)
            {
                // Stores the codes so the reconnect and close handlers can register them again.
                this.serviceCodes = serviceCodes;
                if (!IsConnected)
                    await hubConnection.StartAsync();
                if (IsConnected)
                {
                    await hubConnection.InvokeAsync("ManyRegister", serviceCodes);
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
        /// After an automatic reconnect the server side has a new connection id, so the stored
        /// service codes are registered again.
        /// </summary>
        private async Task HubConnection_Reconnected(string connectionId)
        {
            try
            {
                if (serviceCodes != null && serviceCodes.Any())
                    await Register(serviceCodes);
            }
            catch (Exception)
            {
                // If registering again fails, the connection is stopped rather than left connected
                // with no registrations.
                await hubConnection.StopAsync();
            }
        }

        /// <summary>
        /// A null argument means the close was requested (StopAsync), so only closes caused by an
        /// error start the manual reconnect loop.
        /// </summary>
        private Task HubConnection_Closed(Exception arg)
        {
            try
            {
                if (arg != null)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        int counter = 0;

                        while (!IsConnected)
                        {
                            try
                            {
                                // Random wait of 0 to 29 whole seconds between attempts spreads
                                // reconnects from many clients.
                                await Task.Delay((new Random()).Next(0, 30) * 1000);

                                await Connect();

                            }
                            catch
                            {
                                counter += 1;
                            }
                        }
                        if (serviceCodes != null && serviceCodes.Any())
                            await Register(serviceCodes);
                    });

                }
            }
            catch (Exception ex)
            {
                return HubConnection_Closed(ex);
            }
            return Task.CompletedTask;
        }
    }
}
