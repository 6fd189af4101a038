/*
 * Checks that the models raise PropertyChanged the way bound screens expect: on every assignment,
 * with derived names after the source name, not across clones, and that a vehicle tied to its safe
 * trip can still be copied through JSON. Each test attaches a recorder through Listen only after
 * construction, so notifications from object initializers are never counted.
 */
using System.Collections.Generic;
using Alteza.Mobile.Model.Base;
using Alteza.Mobile.Model.SafetyRoute;
using Alteza.Mobile.Model.Vehicle;
using Newtonsoft.Json;
using Xunit;

namespace Alteza.Mobile.Tests.Model
{
    /// <summary>
    /// Change notification that the bound screens rest on.
    /// </summary>
    public class NotificationTests
    {
        /// <summary>
        /// Returns a list that keeps filling as events arrive, so it must be called before the
        /// assignments whose names are asserted.
        /// </summary>
        static List<string> Listen(NotifyPropertyChange model)
        {
            var names = new List<string>();
            model.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            return names;
        }

        [Fact]
        public void SetterStoresAndNotifiesUnderItsNameEvenWhenUnchanged()
        {
            var message = new MessageModel();
            var names = Listen(message);

            message.MessageTitle = "Title";
            // The second assignment repeats the same value, yet the assertion below expects a
            // second notification for it.
            message.MessageTitle = "Title";

            Assert.Equal("Title", message.MessageTitle);
            Assert.Equal(new[] { "MessageTitle", "MessageTitle" }, names);
        }

        [Fact]
        public void ReportStatusDecidesWithReportAndNotifiesBoth()
        {
            var vehicle = new EventModel { ReportStatus = "Report" };
            Assert.True(vehicle.WithReport);
            Assert.False(vehicle.WithoutReport);

            // Listening starts after the initializer, so the initializer's own ReportStatus
            // notifications are not in the list.
            var names = Listen(vehicle);
            vehicle.ReportStatus = "NoReport";

            Assert.False(vehicle.WithReport);
            Assert.True(vehicle.WithoutReport);
            // Order matters: the source property is reported first, then both derived flags.
            Assert.Equal(new[] { "ReportStatus", "WithReport", "WithoutReport" }, names);
        }

        [Fact]
        public void CloneOfSafeTripKeepsDataButNotTheListeners()
        {
            var trip = new SafetyRouteModel("ABC123") { ActiveService = true };
            var names = Listen(trip);

            var clone = trip.Clone();
            clone.ActiveService = false;

            Assert.Equal("ABC123", clone.PhysicalId);
            Assert.True(trip.ActiveService);
            // An empty list means neither Clone nor the change on the clone reached the original's
            // subscriber.
            Assert.Empty(names);
        }

        [Fact]
        public void VehicleWithItsSafeTripSurvivesAJsonCopy()
        {
            var vehicle = new EventModel { ServiceCode = "ABC123", SafetyRoute = new SafetyRouteModel("ABC123") };
            // This makes a cycle from the vehicle to its safe trip and back, which the round trip
            // below must get through.
            vehicle.SafetyRoute.Event = vehicle;

            var copy = JsonConvert.DeserializeObject<EventModel>(JsonConvert.SerializeObject(vehicle));

            Assert.Equal("ABC123", copy.SafetyRoute.PhysicalId);
        }
    }
}
