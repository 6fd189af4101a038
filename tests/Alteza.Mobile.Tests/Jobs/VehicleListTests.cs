/*
 * Exercises the signed-in home screen through the shared AppHost: the tabs and their badges, the
 * vehicle list's rows, search and filter, the suspension notice, the map tab and live position
 * updates. Each test starts with SignIn, which first closes both real-time connections so nothing
 * from an earlier session reaches the new one. Server state is changed by HTTP posts to the test
 * server's /test paths. After each post the test either polls with WaitUntil or triggers a reload.
 * UI lookups walk the logical element tree through Tree, and the tap helpers end in WaitForIdle so
 * assertions see a settled page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Alteza.Mobile.Cross;
using Alteza.Mobile.Cross.Controls;
using Alteza.Mobile.Cross.Controls.Views;
using Alteza.Mobile.Cross.Providers.Translate;
using Alteza.Mobile.Cross.Services.Alarm;
using Alteza.Mobile.Cross.Services.Vehicle;
using Alteza.Mobile.Cross.Views;
using Plugin.Badge.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xunit;
using Toast = Android.Widget.Toast;

namespace Alteza.Mobile.Tests.Jobs
{
    /// <summary>
    /// Home's tabs and badges, the vehicle list with its search and filter, the suspension banner,
    /// the map tab and live positions, as a signed-in user sees them.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class VehicleListTests
    {
        /// <summary>
        /// Shared across the collection's tests; network access and real-time connections changed
        /// here are restored in finally blocks.
        /// </summary>
        readonly AppHost host;

        public VehicleListTests(AppHost host)
        {
            this.host = host;
        }

        [Fact]
        public void HomeShowsTheTabsTheCountryMenuGrants()
        {
            SignIn("demo", "Demo2024");
            // Titles are compared in tab order, so a reordered tab fails as well as a missing one.
            Assert.Equal(new[] { T("strVehicles"), T("strMap"), T("strAlerts"), T("strPayments"), T("strAccount") }, TabTitles());

            // Country 2's menu has Payments switched off.
            SignIn("quito", "Quito2024");
            Assert.Equal(new[] { T("strVehicles"), T("strMap"), T("strAlerts"), T("strAccount") }, TabTitles());
        }

        [Fact]
        public void BadgesCountUnpaidInvoicesAndAlarmsThatArriveOnAnotherTab()
        {
            SignIn("demo", "Demo2024");
            var payments = host.Run(() => Home().Children.OfType<InvoiceResumeView>().Single());
            // The badge is filled only after the invoices load, so the test polls until it reads 2
            // rather than checking once.
            host.WaitUntil(() => TabBadge.GetBadgeText(payments) == "2");
            Assert.Equal(Color.Red, host.Run(() => TabBadge.GetBadgeColor(payments)));

            SignIn("taller", "Taller2024");
            var alerts = host.Run(() => Home().Children.OfType<AlarmView>().Single());
            // The alerts badge starts at zero for this user, so the posted alarm alone accounts
            // for the 1 that follows.
            Assert.Equal("0", host.Run(() => TabBadge.GetBadgeText(alerts)));
            // The alarm for STU901 arrives while the Vehicles tab is showing; WaitUntil polls
            // until the badge counts it.
            Post("/test/alarms", "{\"serviceCode\":\"STU901\"}");
            host.WaitUntil(() => TabBadge.GetBadgeText(alerts) == "1");
            Assert.Equal(Color.Red, host.Run(() => TabBadge.GetBadgeColor(alerts)));

            // Seen on the Alerts tab: leaving it clears the badge.
            ShowTab<AlarmView>();
            ShowTab<VehicleView>();
            Assert.Equal("0", host.Run(() => TabBadge.GetBadgeText(alerts)));
        }

        [Fact]
        public void VehicleListShowsTheUsersVehiclesSortedAndReloadsOnPull()
        {
            SignIn("taller", "Taller2024");
            // The server lists STU901 first; the app sorts by service code. A vehicle without
            // report shows the notice in place of its date and address.
            var rows = Rows();
            Assert.Equal(new[] { "Remolque 06", "Grúa 07" }, rows.Select(r => r[0]));
            // Row 0 is the vehicle without a report, so only it carries the notice; each row is
            // its visible label texts, with the name first.
            Assert.Contains(T("strNoReportText"), rows[0]);
            Assert.Contains("Calle 45 # 13-20, Bogotá", rows[1]);
            Assert.DoesNotContain(T("strNoReportText"), rows[1]);

            // Only a vehicle that reports opens its detail.
            var list = host.Find<ListView>();
            // NotifyRowTapped gets the row's templated cell, as a real tap would; the page stays
            // on VehicleView because row 0 does not report.
            host.Run(() => list.NotifyRowTapped(0, ((ITemplatedItemsView<Cell>)list).TemplatedItems[0]));
            host.WaitForIdle();
            Assert.IsType<VehicleView>(host.CurrentPage);

            // The posted address appears only after RefreshCommand reloads the list, and the row
            // shows it with the suffix the app adds.
            Post("/test/vehicles/STU901/position", "{\"address\":\"Carrera 30 # 45-03\"}");
            host.Run(() => list.RefreshCommand.Execute(null));
            host.WaitForIdle();
            Assert.Contains("Carrera 30 # 45-03, Bogotá", Rows()[1]);
            // IsRefreshing must be false again after the reload, or the pull indicator would stay
            // shown.
            Assert.False(host.Run(() => list.IsRefreshing));
        }

        [Fact]
        public void UserWithoutVehiclesSeesTheEmptyAccountNotice()
        {
            SignIn("vacio", "Vacio2024");

            // The empty-account notice shows, the list is hidden, and no dialog is raised.
            Assert.True(Visible(T("strWithOutVehiclesTitle")));
            Assert.False(host.Run(() => host.Find<ListView>().IsVisible));
            Assert.Empty(host.Dialogs);
        }

        [Fact]
        public void SearchAndFilterNarrowTheListAndClearingBringsItBack()
        {
            SignIn("demo", "Demo2024");
            // The search matches part of a name without regard to case, so the two names
            // containing that text remain.
            Search("cami");
            Assert.Equal(new[] { "Camión 01", "Camioneta 02" }, Rows().Select(r => r[0]));

            // Nothing matches: the not-found notice and its clear-filter button.
            Search("zzz");
            Assert.True(Visible(T("strWithOutResultsTitle")));
            Assert.Empty(Rows());
            // Clear filter removes the not-found notice, empties the search bar's text and brings
            // back all four vehicles.
            Tap(host.Find<Button>(T("strCleanFilter")));
            Assert.False(Visible(T("strWithOutResultsTitle")));
            Assert.Equal(4, Rows().Count);
            Assert.Equal(string.Empty, host.Run(() => host.Find<SearchBar>().Text));

            // The filter page: the groups come from the server; picking "Sur" keeps its vehicles.
            Tap(SearchBarButton(1));
            Assert.IsType<FilterView>(host.CurrentPage);
            Tap(host.Find<Button>(T("strGroups")));
            var groups = host.Find<ListView>();
            // The all-groups entry comes first, followed by the groups the server sent.
            Assert.Equal(new[] { T("strAllGroups"), "Norte", "Sur" }, CellTexts(groups).Select(r => r[0]));
            TapCell(groups, "Sur");
            Tap(host.Find<Button>(T("strProFilter")));
            Assert.IsType<VehicleView>(host.CurrentPage);
            Assert.Equal(new[] { "Furgón 03", "Bus 04" }, Rows().Select(r => r[0]));

            // Clearing on the filter page drops the group; of the states, only "Off".
            Tap(SearchBarButton(1));
            // The filter page's single toolbar item clears its choices.
            host.Run(() => host.CurrentPage.ToolbarItems.Single().Command.Execute(null));
            // The states list is the last ListView in the page's tree.
            var states = host.Run(() => Tree(host.CurrentPage).OfType<ListView>().Last());
            // Tapping the all-states cell and then Off leaves Off as the only state chosen, which
            // keeps a single vehicle.
            TapCell(states, T("strAllStates"));
            TapCell(states, T("strOff"));
            Tap(host.Find<Button>(T("strProFilter")));
            Assert.Equal(new[] { "Camioneta 02" }, Rows().Select(r => r[0]));

            Tap(SearchBarButton(1));
            // Clearing and applying with no choices gives back all four rows.
            host.Run(() => host.CurrentPage.ToolbarItems.Single().Command.Execute(null));
            Tap(host.Find<Button>(T("strProFilter")));
            Assert.Equal(4, Rows().Count);
        }

        [Fact]
        public void SuspensionBannerShowsWhereTheAccountIsAboutToBeSuspended()
        {
            SignIn("demo", "Demo2024");
            // The notice is matched as literal text, not through T; WaitUntil polls because the
            // invoices load after sign-in.
            host.WaitUntil(() => Visible("Your service will be suspended in 5 days for lack of payment."));

            // Invoices are looked up for country 1 only, so no banner in country 2.
            SignIn("quito", "Quito2024");
            // Visibility is read on the notice view's parent, the element whose visibility this
            // check depends on.
            Assert.False(host.Run(() => ((View)host.Find<SuspensionNoticeView>().Parent).IsVisible));
        }

        [Fact]
        public void MapTabShowsAPinPerVehicleWithItsLayersAndOpensTheTappedVehicle()
        {
            SignIn("taller", "Taller2024");
            ShowTab<MapLocationView>();
            var map = host.Find<ExtendedMap>();
            // Pin labels are sorted before the comparison, so the map's pin order is not asserted.
            Assert.Equal(new[] { "Grúa 07", "Remolque 06" }, host.Run(() => map.Pins.Select(p => p.Label).OrderBy(l => l).ToArray()));
            Search("grú");
            Assert.Equal(new[] { "Grúa 07" }, host.Run(() => map.Pins.Select(p => p.Label).ToArray()));
            // An empty search brings back both pins.
            Search("");
            Assert.Equal(2, host.Run(() => map.Pins.Count));

            // The layer panel: satellite, relief, street, and traffic on.
            Assert.False(Visible(T("strMapType")));
            Tap(MapButton("map_layer"));
            Assert.True(Visible(T("strMapType")));
            Tap(MapButton("satellite"));
            Assert.Equal(MapType.Satellite, host.Run(() => map.MapType));
            Tap(MapButton("relief"));
            Assert.Equal(MapType.Terrain, host.Run(() => map.MapType));
            Tap(MapButton("street"));
            Assert.Equal(MapType.Street, host.Run(() => map.MapType));
            var traffic = T("strMapTypeTraffic");
            // The traffic option is reached through its label; Tappable climbs from the label to
            // the container that owns the tap.
            Tap(Tappable(e => e is Label l && l.Text == traffic));
            Assert.True(host.Run(() => map.IsTrafficEnabled));

            // My location adds its pin and zooms in on it.
            Tap(MapButton("my_location"));
            // The location pin makes three pins in all, and the camera zooms to 16.
            Assert.Equal(3, host.Run(() => map.Pins.Count));
            Assert.Equal(16, host.Run(() => map.CameraPosition.Zoom));

            // The map's reload shows the vehicles again; the search bar's asks the server again.
            Tap(MapButton("ic_refresh"));
            // The map's own reload drops the location pin and leaves the two vehicles.
            Assert.Equal(2, host.Run(() => map.Pins.Count));
            Post("/test/vehicles/STU901/position", "{\"latitude\":4.6420,\"longitude\":-74.0660}");
            Tap(SearchBarButton(0));
            // The search bar's reload fetched the posted coordinates, so the pin now reads 4.642.
            Assert.Equal(4.642, host.Run(() => map.Pins.Single(p => p.Label == "Grúa 07").Position.Latitude));

            // SendPinClicked raises the pin tap as the map control would.
            host.Run(() => map.SendPinClicked(map.Pins.First(p => p.Label == "Grúa 07")));
            host.WaitForIdle();
            Assert.IsType<VehicleDetailView>(host.CurrentPage);
            // Exactly one detail on the stack shows the pin tap pushed the page only once.
            Assert.Equal(1, host.Run(() => Application.Current.MainPage.Navigation.NavigationStack.OfType<VehicleDetailView>().Count()));
            Assert.Empty(host.Dialogs);
            Assert.Equal("STU901", host.Run(() => ((Alteza.Mobile.Cross.ViewModels.VehicleDetailViewModel)host.CurrentPage.BindingContext).Event.ServiceCode));
        }

        [Fact]
        public void LivePositionsMoveTheVehicleInTheListAndOnTheMapWhenRealTimeIsOn()
        {
            SignIn("taller", "Taller2024");
            try
            {
                // Real time is switched on through the settings page; finally closes whatever
                // connections that opened.
                TurnOnRealTime();

                Post("/test/vehicles/STU901/position", "{\"latitude\":4.7001,\"longitude\":-74.0402,\"address\":\"Calle 127 # 7-40\"}");
                // WaitUntil reads Rows again on each poll; the count check shows the update
                // changed the existing row rather than adding one.
                host.WaitUntil(() => Rows().Count == 2 && Rows()[1].Contains("Calle 127 # 7-40, Bogotá"));

                ShowTab<MapLocationView>();
                var map = host.Find<ExtendedMap>();
                Post("/test/vehicles/STU901/position", "{\"latitude\":4.7100,\"longitude\":-74.0300,\"address\":\"Calle 134 # 9-51\"}");
                // The pin follows a second posted position, and its latitude must match exactly.
                host.WaitUntil(() => map.Pins.Single(p => p.Label == "Grúa 07").Position.Latitude == 4.71);
            }
            finally
            {
                Disconnect();
            }
        }

        [Fact]
        public void OfflineTheListComesFromTheCacheAndTheFilterIsRefused()
        {
            SignIn("demo", "Demo2024");
            // The count is taken before going offline, so the offline toast is found whenever it
            // appears.
            var shown = Toast.Shown.Count;
            try
            {
                // With the network off, a refresh must still produce the four rows, read from the
                // cache.
                Connectivity.NetworkAccess = NetworkAccess.None;
                host.WaitForIdle();
                var list = host.Find<ListView>();
                host.Run(() => list.RefreshCommand.Execute(null));
                host.WaitForIdle();
                Assert.Equal(4, Rows().Count);

                // The filter button is refused offline: the page stays on the list and the offline
                // toast shows.
                Tap(SearchBarButton(1));
                Assert.IsType<VehicleView>(host.CurrentPage);
                Assert.Contains(T("strOffline"), Toast.Shown.Skip(shown).Select(t => t.Text));
            }
            finally
            {
                Connectivity.NetworkAccess = NetworkAccess.Internet;
                // WaitForIdle lets the app's reaction to the network returning settle before the
                // next test.
                host.WaitForIdle();
            }
        }

        /// <summary>Signs in from a fresh start: no live connection left from an earlier session
        /// (a new process has none; the app's sign-out closes them).</summary>
        void SignIn(string user, string password)
        {
            Disconnect();
            host.SignIn(user, password);
            Assert.IsType<VehicleView>(host.CurrentPage);
        }

        /// <summary>
        /// Both connections are closed inside host.Run before sign-in continues.
        /// </summary>
        void Disconnect() => host.Run(async () =>
        {
            await Startup.Resolve<IRealTimeService>().Disconnect();
            await Startup.Resolve<IRealTimeAlarmService>().Disconnect();
        });

        /// <summary>Account tab, Configuration, the real-time switch on, Save.</summary>
        void TurnOnRealTime()
        {
            ShowTab<SettingView>();
            TapCell(host.Find<ListView>(), T("strConfiguration"));
            Assert.IsType<PreferenceView>(host.CurrentPage);
            host.Run(() => host.Find<Switch>().IsToggled = true);
            Tap(host.Find<Button>(T("strSave")));
            // Save asks for confirmation, and the dialog's first button is given as the answer.
            host.AnswerDialog(host.Dialogs.Last().Buttons.First());
            // Pops the preference page and then returns to the Vehicles tab.
            host.Run(async () => await host.CurrentPage.Navigation.PopAsync());
            ShowTab<VehicleView>();
        }

        /// <summary>Types the text in the search bar.</summary>
        void Search(string text)
        {
            var bar = host.Find<SearchBar>();
            // Setting Text starts the search as typing would; WaitForIdle lets the filtered list
            // settle.
            host.Run(() => bar.Text = text);
            host.WaitForIdle();
        }

        /// <summary>
        /// Uses the app's translate service, so the compared texts are exactly those the pages
        /// show.
        /// </summary>
        string T(string key) => host.Run(() => Startup.Resolve<ITranslateService>().Get(key));

        /// <summary>
        /// The single HomeView on the main navigation stack. It is read without host.Run, so every
        /// caller wraps it.
        /// </summary>
        HomeView Home() => Application.Current.MainPage.Navigation.NavigationStack.OfType<HomeView>().Single();

        string[] TabTitles() => host.Run(() => Home().Children.Select(c => c.Title).ToArray());

        void ShowTab<TPage>() where TPage : Page
        {
            // Setting CurrentPage selects the tab as a tap on it would.
            host.Run(() => Home().CurrentPage = Home().Children.OfType<TPage>().Single());
            host.WaitForIdle();
        }

        /// <summary>The visible texts of the vehicle list's rows.</summary>
        List<string[]> Rows() => CellTexts(host.Find<ListView>());

        /// <summary>
        /// Each row becomes the texts of its visible, non-empty labels in layout order; cells that
        /// are not ViewCells are skipped.
        /// </summary>
        List<string[]> CellTexts(ListView list) => host.Run(() =>
        {
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            return Enumerable.Range(0, cells.Count).Select(i => cells[i]).OfType<ViewCell>()
                .Select(c => Tree(c.View).OfType<Label>().Where(l => l.IsVisible && !string.IsNullOrEmpty(l.Text)).Select(l => l.Text).ToArray())
                .ToList();
        });

        void TapCell(ListView list, string text) => Tap(host.Run(() =>
        {
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            // Taps the view of the first cell that has a label with exactly this text.
            return Enumerable.Range(0, cells.Count).Select(i => ((ViewCell)cells[i]).View).First(v => Tree(v).OfType<Label>().Any(l => l.Text == text));
        }));

        /// <summary>Runs what a tap on the view runs: a button's command or the view's (or its
        /// first child's) tap gesture.</summary>
        void Tap(View view)
        {
            host.Run(() =>
            {
                if (view is Button button)
                {
                    button.Command.Execute(button.CommandParameter);
                    return;
                }
                // The view's own recognizers come before those of its descendants, so a
                // container's own tap is chosen over its children's.
                var tap = view.GestureRecognizers.Concat(view.Descendants().OfType<View>().SelectMany(v => v.GestureRecognizers)).OfType<TapGestureRecognizer>().First();
                tap.Command.Execute(tap.CommandParameter);
            });
            host.WaitForIdle();
        }

        /// <summary>
        /// The buttons beside the search bar are its parent's Button children, in their order.
        /// </summary>
        Button SearchBarButton(int index) => host.Run(() => host.CurrentPage.Descendants().OfType<SearchBar>().First().Parent.LogicalChildren.OfType<Button>().ElementAt(index));

        /// <summary>What a user taps to reach the element: it, or the nearest container with a tap.</summary>
        View Tappable(Func<Element, bool> match) => host.Run(() =>
        {
            // Climbs parents from the match until reaching a View with a gesture recognizer; for
            // example, a Label inside a tappable layout yields that layout.
            var e = Tree(host.CurrentPage).First(match);
            while (!(e is View v && v.GestureRecognizers.Count > 0))
                e = e.Parent;
            return (View)e;
        });

        View MapButton(string image) => Tappable(e => e is Image i && (i.Source as FileImageSource)?.File == image);

        bool Visible(string text) => host.Run(() =>
        {
            var label = Tree(host.CurrentPage).OfType<Label>().FirstOrDefault(l => l.Text == text);
            // A label counts as visible only if it and every ancestor up to the page are visible;
            // finding no label gives false.
            for (Element e = label; e != null && !(e is Page); e = e.Parent)
            {
                if (e is VisualElement v && !v.IsVisible)
                    return false;
            }
            return label != null;
        });

        /// <summary>The element and all within it, in the order they are laid out.</summary>
        static IEnumerable<Element> Tree(Element element) =>
            new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Tree));

        void Post(string path, string json)
        {
            using (var client = new HttpClient())
            {
                // Blocks on the post and throws on a failing status, so the test fails at the step
                // that caused it.
                client.PostAsync(host.Url + path, new StringContent(json, Encoding.UTF8, "application/json")).GetAwaiter().GetResult().EnsureSuccessStatusCode();
            }
        }
    }
}
