// Stand-in for the two real-time (SignalR) servers (stubs/Server): the position pusher,
// LocationTracking, and the alarm pusher, AlarmsHub. Written from the app's RealTime repositories.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR;

namespace Alteza.Mobile.Server
{
    /// <summary>
    /// A connection follows the vehicles it registers and is sent changedLocation, one string
    /// argument holding the vehicle's event as JSON, each time one of them reports.
    /// </summary>
    public class LocationTracking : Hub
    {
        public async Task ManyRegister(List<string> serviceCodes)
        {
            foreach (var serviceCode in serviceCodes ?? new List<string>())
            {
                await this.Groups.AddToGroupAsync(this.Context.ConnectionId, Push.VehicleGroup(serviceCode));
            }
        }
    }

    /// <summary>
    /// A connection registers a user and is sent ReceiveMessage for each new alarm that user sees,
    /// and ReceiveAttendMessage when one of them is attended.
    /// </summary>
    public class AlarmsHub : Hub
    {
        public Task Register(string userName) => this.Groups.AddToGroupAsync(this.Context.ConnectionId, Push.UserGroup(userName));
    }

    /// <summary>Sends the hubs' messages to the connections that registered for them.</summary>
    public class Push
    {
        readonly IHubContext<LocationTracking> location;
        readonly IHubContext<AlarmsHub> alarms;

        public Push(IHubContext<LocationTracking> location, IHubContext<AlarmsHub> alarms)
        {
            this.location = location;
            this.alarms = alarms;
        }

        public static string VehicleGroup(string serviceCode) => "vehicle:" + serviceCode.ToUpperInvariant();

        public static string UserGroup(string userName) => "user:" + (userName ?? string.Empty).ToLowerInvariant();

        /// <summary>eventJson is the vehicle's event, sent as a string as the app reads it.</summary>
        public Task Position(string serviceCode, string eventJson) =>
            this.location.Clients.Group(VehicleGroup(serviceCode)).SendAsync("changedLocation", eventJson);

        public Task Alarm(IEnumerable<string> users, object message) =>
            this.alarms.Clients.Groups(users.Select(UserGroup).ToList()).SendAsync("ReceiveMessage", message);

        public Task Attended(IEnumerable<string> users, object message) =>
            this.alarms.Clients.Groups(users.Select(UserGroup).ToList()).SendAsync("ReceiveAttendMessage", message);
    }
}
