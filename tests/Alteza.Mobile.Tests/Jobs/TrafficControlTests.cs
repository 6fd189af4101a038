/*
 * Drives the route screens end to end through the shared AppHost. Each test signs in, opens a
 * vehicle's detail and fires the detail's action command with a menu entry. It then works the
 * pages and checks both the view models and the routes held by the in-process server's Store. Work
 * on UI objects runs inside host.Run, and every tap is followed by host.WaitForIdle so the next
 * assertion sees a settled page. Server routes are read and changed only under a lock on the
 * Store, and tests that create routes remove them in finally blocks so the shared server keeps
 * data.json's routes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using Alteza.Mobile.Cross;
using Alteza.Mobile.Cross.Providers.Translate;
using Alteza.Mobile.Cross.ViewModels;
using Alteza.Mobile.Cross.Views;
using Alteza.Mobile.Model.Traffic;
using Alteza.Mobile.Model.Vehicle;
using Alteza.Mobile.Server;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using Toast = Android.Widget.Toast;

namespace Alteza.Mobile.Tests.Jobs
{
    /// <summary>
    /// The route jobs (J23-J25). TrafficControlRepository.IsBetaNewFeature keeps their menu
    /// entries hidden, so each test begins behind that switch: it hands the detail's action
    /// command, or the list's command runner, the entry the menu would hold once the switch opens.
    /// The routes are the user demo's: ABC123's and GHI789's are made and removed here, DEF456 has
    /// the finished ones of data.json.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class TrafficControlTests
    {
        /// <summary>
        /// The start address the assign page shows for ABC123. The tests compare CurrentLocation
        /// and the sent startPoint description with it, and one test types it as the destination to
        /// get a route that ends where it starts.
        /// </summary>
        const string Origin = "Calle 100 # 15-20, Bogotá";

        /// <summary>
        /// Shared by every test in the collection, so server or page state left by one test is seen
        /// by the next; hence the cleanup in finally blocks.
        /// </summary>
        readonly AppHost host;

        public TrafficControlTests(AppHost host)
        {
            this.host = host;
        }

        [Fact]
        public void AssigningARouteFromTheVehicleToAPlaceDrawsItAndSendsIt()
        {
            // The try spans the whole flow so that a failing assertion still removes a route the
            // tap may already have sent.
            try
            {
                var assign = OpenAssignRoute();
                Assert.Equal(Origin, host.Run(() => assign.CurrentLocation));

                // SearchDestination returns the first match's description, so the checks use
                // whatever the place list put first rather than a fixed string.
                var place = SearchDestination("Andino");
                Assert.Equal(place, host.Run(() => assign.Destination));
                Assert.True(host.Run(() => assign.TrafficControl.FindLocation));
                Assert.NotEmpty(host.Run(() => assign.MapView.PolylineRoute.Positions.ToList()));
                var polyline = host.Run(() => assign.TrafficControl.Polyline);
                // The duration text and the parenthesised distance text come from the polyline the
                // view model computed, and must both appear among the page's labels.
                Assert.Contains(polyline.Duration.Text, Labels());
                Assert.Contains($"({polyline.Distance.Text})", Labels());

                // Toast.Shown only grows, so the count taken before the tap marks where this tap's
                // toasts begin; Skip(shown) then ignores toasts from earlier steps and tests.
                var shown = Toast.Shown.Count;
                Tap(host.Find<Button>(T("strAssign")));

                Assert.Contains(string.Format(T("strRouteAssign"), "ABC123"), Toast.Shown.Skip(shown).Select(t => t.Text));
                Assert.IsType<VehicleView>(host.CurrentPage);
                // Single fails if the tap sent no route or more than one for the vehicle; a null
                // endDate means the route is still open.
                var sent = Routes("ABC123").Single();
                Assert.Null(sent["endDate"]);
                Assert.Equal(Origin, Store.Str(sent["startPoint"], "description"));
                Assert.Equal(place, Store.Str(sent["endPoint"], "description"));
                // The stored duration must equal the polyline's numeric Duration.Value, not its
                // display text.
                Assert.Equal(polyline.Duration.Value, Store.Num(sent, "duration"));
            }
            finally
            {
                RemoveRoutes("ABC123");
            }
        }

        [Fact]
        public void AssigningIsRefusedForAVehicleOnARouteAndForARouteThatEndsWhereItStarts()
        {
            try
            {
                // An unfinished route on the server puts ABC123 on a route before the page opens,
                // so the assign tap is refused with a dialog.
                Add("ABC123", finished: false);
                OpenAssignRoute();
                SearchDestination("Aeropuerto");
                Tap(host.Find<Button>(T("strAssign")));

                Assert.Equal(T("strStateRouteAssigned"), host.Run(() => host.Dialogs.Last().Message));
                host.AnswerDialog(T("strAccept"));
                // Accepting the dialog leaves the assign page and returns to the vehicle detail.
                Assert.IsType<VehicleDetailView>(host.CurrentPage);

                // The open route is removed first, so that in the second case only the
                // same-start-and-end rule can refuse the tap.
                RemoveRoutes("ABC123");
                var assign = OpenAssignRoute();
                // The user types the start's own address and goes back: the typed text stays.
                Focus(host.Find<Entry>(T("strWhereItGoes")));
                host.Run(() => host.Find<Entry>("SearchText").Text = Origin);
                // On the search page the first tappable view acts as back; the typed text becomes
                // the destination and FindLocation still reports true.
                Tap(FirstTappable());
                Assert.Equal(Origin, host.Run(() => assign.Destination));
                Assert.True(host.Run(() => assign.TrafficControl.FindLocation));

                var shown = Toast.Shown.Count;
                Tap(host.Find<Button>(T("strAssign")));
                // This refusal comes as a toast instead of a dialog. The page stays on
                // AssignRouteView, and Routes shows that nothing was sent.
                Assert.Contains(T("strFailedAssignRoute"), Toast.Shown.Skip(shown).Select(t => t.Text));
                Assert.IsType<AssignRouteView>(host.CurrentPage);
                Assert.Empty(Routes("ABC123"));
            }
            finally
            {
                RemoveRoutes("ABC123");
            }
        }

        [Fact]
        public void AnUnroutableDestinationIsToldInvertingSwapsTheEndsAndNothingIsSentOffline()
        {
            // No route is expected to reach the server in this test, so only the network switch
            // needs restoring in finally.
            var assign = OpenAssignRoute();
            var shown = Toast.Shown.Count;
            // A destination that cannot be routed gives the failed-destination toast and leaves
            // FindLocation false.
            SearchDestination("Malpelo");
            Assert.Contains(T("strFailedDestination"), Toast.Shown.Skip(shown).Select(t => t.Text));
            Assert.False(host.Run(() => assign.TrafficControl.FindLocation));

            var place = SearchDestination("Andino");
            // The swap control has no text, so it is found by its image file; tapping it exchanges
            // CurrentLocation and Destination.
            Tap(host.Run(() => host.CurrentPage.Descendants().OfType<Image>().Single(i => i.Source is FileImageSource file && file.File == "swap_vert")));
            Assert.Equal(place, host.Run(() => assign.CurrentLocation));
            Assert.Equal(Origin, host.Run(() => assign.Destination));
            // After the swap the polyline starts at the former destination; the latitude is
            // compared to four decimal places.
            Assert.Equal(4.6668, host.Run(() => assign.TrafficControl.Polyline.StartLocation.Latitude), 4);

            try
            {
                // NetworkAccess is set directly, so the app sees no network until finally puts
                // Internet back; without that, later tests would run offline.
                Connectivity.NetworkAccess = NetworkAccess.None;
                shown = Toast.Shown.Count;
                Tap(host.Find<Button>(T("strAssign")));
                Assert.Contains(T("strOffline"), Toast.Shown.Skip(shown).Select(t => t.Text));
                Assert.Empty(Routes("ABC123"));
            }
            finally
            {
                Connectivity.NetworkAccess = NetworkAccess.Internet;
            }
        }

        [Fact]
        public void AnAssignedRouteIsLoadedOnTheRowAndDetailAndFinishingItEndsItOnce()
        {
            // ExecuteCommand is non-public, so reflection fetches it to call the list's command
            // runner directly with the entry its menu would give.
            var run = typeof(VehicleViewModel).GetMethod("ExecuteCommand", BindingFlags.NonPublic | BindingFlags.Instance);
            try
            {
                // Both vehicles go through the same assign-and-finish cycle, and each ends with
                // its route finished.
                foreach (var serviceCode in new[] { "ABC123", "GHI789" })
                {
                    OpenAssignRoute(serviceCode);
                    SearchDestination("Andino");
                    Tap(host.Find<Button>(T("strAssign")));
                    var route = Routes(serviceCode).Single();
                    var row = Row(serviceCode);
                    // The row's TrafficRoute must carry the IdRoute and IdTrip the server stored,
                    // with state ASSIGNED.
                    Assert.Equal((Store.Str(route, "IdRoute"), Store.Str(route, "IdTrip"), "ASSIGNED"), host.Run(() => (row.TrafficRoute.RouteId, row.TrafficRoute.TripId, row.TrafficRoute.StateRoute)));

                    OpenDetail(serviceCode);
                    var detail = Page<VehicleDetailViewModel>();
                    Assert.NotEmpty(host.Run(() => detail.MapView.PolylineRoute.Positions.ToList()));
                    var shown = Toast.Shown.Count;
                    // FinishRoute goes through the detail's action command; WaitForIdle lets the
                    // finish call and the navigation back to the list complete.
                    host.Run(() => detail.NavigateActionsVehicleCommand.Execute(new MenuActionsModel { Type = MenuActionsModel.CommandType.FinishRoute }));
                    host.WaitForIdle();

                    Assert.Contains(string.Format(T("strMessageFinishRoute"), serviceCode), Toast.Shown.Skip(shown).Select(t => t.Text));
                    Assert.IsType<VehicleView>(host.CurrentPage);
                    // Finishing sets endDate on the same single server route rather than adding
                    // another, and the reloaded row no longer holds a TrafficRoute.
                    Assert.NotNull(Routes(serviceCode).Single()["endDate"]);
                    Assert.Null(host.Run(() => Row(serviceCode).TrafficRoute));

                    // The list's command runner, given the menu's "finish" for the row as it was loaded.
                    var list = Page<VehicleViewModel>();
                    // row is the EventModel captured before finishing, so it still holds the ended
                    // route. The invoke result is cast to Task so the lambda hands the runner's
                    // task to host.Run. Finishing a second time must be refused with a dialog, so
                    // a route ends only once.
                    host.Run(() => (System.Threading.Tasks.Task)run.Invoke(list, new object[] { new CommandModel { Type = CommandModel.CommandType.FinishRoute }, row }));
                    Assert.Equal(T("strFailedFinishRoute"), host.Run(() => host.Dialogs.Last().Message));
                    host.AnswerDialog(T("strAccept"));
                }
            }
            finally
            {
                RemoveRoutes("ABC123");
                RemoveRoutes("GHI789");
            }
        }

        [Fact]
        public void RouteHistoryListsTheFinishedRoutesOfTheLast180DaysAndARoutesDates()
        {
            // DEF456's finished routes come from data.json, so this test adds and removes nothing.
            host.SignIn("demo", "Demo2024");
            OpenDetail("DEF456");
            host.Run(() => Page<VehicleDetailViewModel>().NavigateActionsVehicleCommand.Execute(new MenuActionsModel { Type = MenuActionsModel.CommandType.ViewHistory }));
            host.WaitForIdle();
            Assert.IsType<RouteHistoryView>(host.CurrentPage);
            var history = Page<RouteHistoryViewModel>();
            Assert.Equal($"{T("strRoutes")} DEF456", host.Run(() => history.TitleRouteHistory));

            // The start picker goes back no further than 180 days.
            var pickers = host.Run(() => host.CurrentPage.Descendants().OfType<DatePicker>().ToList());
            host.Run(() => pickers[0].Date = DateTime.Now.Date.AddDays(-200));
            host.Run(() => pickers[1].Date = DateTime.Now.Date);
            // With today as the end date, a start set 200 days back is reported as today minus
            // 180.
            Assert.Equal(DateTime.Now.Date.AddDays(-180), host.Run(() => history.LastDateStartRoute));
            // The history page's first tappable view runs the search. EndRoutes must then hold
            // exactly R-301 and R-302, in that order.
            Tap(FirstTappable());
            Assert.Equal(new[] { "R-301", "R-302" }, host.Run(() => history.EndRoutes.Select(r => r.RouteId).ToArray()));

            // Row 1 is R-302, the route whose stored data the detail is checked against below.
            TapRow(host.Find<ListView>(), 1);
            Assert.IsType<RouteHistoryDetailView>(host.CurrentPage);
            var detail = Page<RouteHistoryDetailViewModel>();
            var trip = Routes("DEF456").Single(r => Store.Str(r, "IdRoute") == "R-302");
            Assert.Equal("Carrera 7 # 24-89, Bogotá", host.Run(() => detail.EndRouteForDetail.StartLocation));
            var offset = host.Run(() => detail.User.Preferences.TimeZone.UnitTimeZone);
            // The detail shows endDate shifted by the user's time-zone offset in hours; for
            // example, with an offset of -5 a stored end of 15:00 is shown as 10:00.
            Assert.Equal(Store.Date(trip, "endDate").AddHours(offset), host.Run(() => detail.EndRouteForDetail.EndDate.DateTime));
            Assert.Equal(1, host.Run(() => detail.EndRouteForDetail.TotalTimeInHours));

            // Its arrival was never recorded; its end was.
            var shown = Toast.Shown.Count;
            host.Run(() => detail.EndDateCommand.Execute(null));
            // The end date exists, so its command adds no toast and the count stays the same.
            Assert.Equal(shown, Toast.Shown.Count);
            host.Run(() => detail.ArrivalDateCommand.Execute(null));
            // The arrival command has nothing recorded, so it shows the no-information toast.
            Assert.Equal(T("strThereNotInformacion"), Toast.Shown.Last().Text);

            // Accept returns from the detail to the history list.
            Tap(host.Find<Button>(T("strAccept")));
            Assert.IsType<RouteHistoryView>(host.CurrentPage);
        }

        /// <summary>
        /// Resolved on each use from the test server's services. The same instance is the lock
        /// object for every read and change of its data.
        /// </summary>
        Store Store => host.Server.Services.GetRequiredService<Store>();

        /// <summary>
        /// Texts come from the app's own translate service, so assertions use exactly the strings
        /// the pages show.
        /// </summary>
        string T(string key) => host.Run(() => Startup.Resolve<ITranslateService>().Get(key));

        /// <summary>
        /// The current page's BindingContext cast to T; a cast failure means a different page is
        /// showing.
        /// </summary>
        T Page<T>() => host.Run(() => (T)host.CurrentPage.BindingContext);

        /// <summary>
        /// Texts of every Label under the current page, used to find shown figures without knowing
        /// the layout.
        /// </summary>
        List<string> Labels() => host.Run(() => host.CurrentPage.Descendants().OfType<Label>().Select(l => l.Text).ToList());

        JsonObject[] Routes(string serviceCode)
        {
            // Returns an array snapshot, so callers such as RemoveRoutes can remove items from the
            // store's array while looping over the result.
            lock (Store)
                return Store.Items("trafficRoutes").Where(r => Store.Str(r, "serviceCode") == serviceCode).ToArray();
        }

        /// <summary>A route of data.json given to the vehicle on the server, as its owner assigned it.</summary>
        JsonObject Add(string serviceCode, bool finished)
        {
            lock (Store)
            {
                // The first stored route is deep-cloned so the copy can be changed and added; a
                // JsonNode can have only one parent.
                var route = Store.Items("trafficRoutes").First().DeepClone().AsObject();
                // NextId is incremented twice, so the route and trip ids differ: with NextId at
                // 10, the route gets R-10 and the trip T-11.
                route["IdRoute"] = "R-" + Store.NextId++;
                route["IdTrip"] = "T-" + Store.NextId++;
                route["serviceCode"] = serviceCode;
                // An unfinished route gets a null endDate; a finished one gets a clone of the
                // template's endDate, because a parented node cannot be attached again.
                route["endDate"] = finished ? route["endDate"].DeepClone() : null;
                Store.Data["trafficRoutes"].AsArray().Add(route);
                return route;
            }
        }

        void RemoveRoutes(string serviceCode)
        {
            lock (Store)
            {
                // Routes takes the same lock again, which the re-entrant C# lock allows on the
                // same thread.
                var routes = Store.Data["trafficRoutes"].AsArray();
                foreach (var route in Routes(serviceCode))
                    routes.Remove(route);
            }
        }

        /// <summary>The list's row of the vehicle.</summary>
        EventModel Row(string serviceCode)
        {
            var list = host.Find<ListView>();
            // Single fails when the vehicle has no row or has more than one.
            return host.Run(() => list.ItemsSource.Cast<EventModel>().Single(v => v.ServiceCode == serviceCode));
        }

        void OpenDetail(string serviceCode)
        {
            // The type check fails at once if the tap on the vehicle did not navigate to its
            // detail.
            host.TapVehicle(serviceCode);
            Assert.IsType<VehicleDetailView>(host.CurrentPage);
        }

        /// <summary>Signed in as demo, the vehicle's detail, its "assign route" action.</summary>
        AssignRouteViewModel OpenAssignRoute(string serviceCode = "ABC123")
        {
            // Signs in anew on every call, including the second call partway through the refusal
            // test.
            host.SignIn("demo", "Demo2024");
            OpenDetail(serviceCode);
            host.Run(() => Page<VehicleDetailViewModel>().NavigateActionsVehicleCommand.Execute(new MenuActionsModel { Type = MenuActionsModel.CommandType.AssignRoute }));
            // WaitForIdle lets the page push finish before the page type is checked.
            host.WaitForIdle();
            Assert.IsType<AssignRouteView>(host.CurrentPage);
            return Page<AssignRouteViewModel>();
        }

        /// <summary>The user taps the destination, types the text and picks the first place found;
        /// the chosen place's description is returned.</summary>
        string SearchDestination(string text)
        {
            // Focusing the destination entry opens the place search page instead of editing the
            // entry in place.
            Focus(host.Find<Entry>(T("strWhereItGoes")));
            Assert.IsType<SearchPlaceView>(host.CurrentPage);
            var entry = host.Find<Entry>("SearchText");
            // The entry is cleared and then given one more character per step, so the search sees
            // each prefix as a typing user would produce: "abc" arrives as "a", "ab", "abc".
            host.Run(() => entry.Text = string.Empty);
            for (var i = 1; i <= text.Length; i++)
                host.Run(() => entry.Text = text.Substring(0, i));
            host.WaitForIdle();
            var places = host.Find<ListView>();
            // The first result's description is read before the tap, as the value the assign page
            // should then hold.
            var place = host.Run(() => places.ItemsSource.Cast<GooglePlacesModel>().First().Description);
            TapRow(places, 0);
            Assert.IsType<AssignRouteView>(host.CurrentPage);
            return place;
        }

        /// <summary>The user enters the field.</summary>
        void Focus(VisualElement entry) => host.ReportFocus(entry, false, true);

        void Tap(View view)
        {
            host.Run(() =>
            {
                // A button runs its command with its parameter; any other view runs the command of
                // its first TapGestureRecognizer with a null parameter.
                if (view is Button button)
                    button.Command.Execute(button.CommandParameter);
                else
                    view.GestureRecognizers.OfType<TapGestureRecognizer>().First().Command.Execute(null);
            });
            // Every tap ends with WaitForIdle, so navigations and async commands settle before the
            // next check.
            host.WaitForIdle();
        }

        /// <summary>The page's first view that listens for taps (its back or search button).</summary>
        View FirstTappable() => host.Run(() => host.CurrentPage.Descendants().OfType<View>().First(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any()));

        void TapRow(ListView list, int index)
        {
            // The host performs the row tap; WaitForIdle lets any resulting navigation finish.
            host.TapRow(list, index);
            host.WaitForIdle();
        }
    }
}
