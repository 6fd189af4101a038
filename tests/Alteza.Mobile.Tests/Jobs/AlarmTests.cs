/*
 * Drives the running Android app end to end through the shared AppHost and checks alarm behaviour
 * in the UI and on the test server. Each test signs in, switches tabs, and taps rows, cells and
 * buttons on the UI thread through host.Run, then waits with WaitForIdle or WaitUntil before
 * asserting. Alarms are raised, and their server state is read or changed, through the test
 * server's HTTP endpoints. Each test uses a fresh random description to pick out its own alarm
 * among those earlier tests left behind. Offline spells sit inside try/finally so the network is
 * back for later tests, and Push waits for the real-time hub before it relies on a pushed alarm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using System.Threading;
using Alteza.Mobile.Cross;
using Alteza.Mobile.Cross.Controls.Views;
using Alteza.Mobile.Cross.Providers.Translate;
using Alteza.Mobile.Cross.Services.Alarm;
using Alteza.Mobile.Cross.ViewModels;
using Alteza.Mobile.Cross.Views;
using Alteza.Mobile.Cross.Views.SafetyRoute;
using Alteza.Mobile.Model.Alarm;
using Android.App;
using Android.Content;
using Android.Widget;
using Plugin.Badge.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using Map = Xamarin.Forms.GoogleMaps.Map;

namespace Alteza.Mobile.Tests.Jobs
{
    /// <summary>
    /// The Alerts tab (J27), an alarm's detail and attending it (J28), the alarm notification
    /// settings (J38) and notification taps delivered through the Android start (J04).
    /// </summary>
    [Collection(AppCollection.Name)]
    public class AlarmTests
    {
        /// <summary>
        /// One client shared by every test; calls block on .Result, so each request finishes before
        /// the next UI step.
        /// </summary>
        static readonly HttpClient Http = new HttpClient();
        /// <summary>
        /// Injected by the collection fixture, so app and server state carry over between all tests
        /// in the collection.
        /// </summary>
        readonly AppHost host;

        public AlarmTests(AppHost host)
        {
            this.host = host;
        }

        [Fact]
        public void AlertsTabListsTheGroupsAndTakesAlarmsPushedOnTheHub()
        {
            SignIn("demo", "Demo2024");
            var alerts = OpenTab<AlarmView>();

            // Comes from the seeded data: this row groups two alarms, so QuantityChild reads 2.
            var panic = Rows().Single(a => a.ServiceCode == "ABC123");
            Assert.Equal(("Botón de pánico", 2), (panic.Description, (int)panic.QuantityChild));
            Assert.Contains(Rows(), a => a.ServiceCode == "DEF456");
            Assert.DoesNotContain(Rows(), a => a.ServiceCode == "PQR345");

            // While the tab is shown, a pushed alarm joins the list; on another tab it raises the badge.
            var shown = Push("GHI789");
            // Push answers the description that actually arrived, so exactly one row holds it, and
            // it starts with a count of 1.
            var row = Rows().Single(a => a.Description == shown);
            Assert.Equal(1, row.QuantityChild);
            // The same service code and description again, so the app is expected to fold it into
            // the existing row.
            Raise("GHI789", shown);
            // Grouped into its row, not listed again. (Home pages of earlier sign-ins in this
            // process still hold the row and count it too.)
            host.WaitUntil(() => row.QuantityChild > 1 && Rows().Count(a => a.Description == shown) == 1);
            OpenTab<VehicleView>();
            // A new description while the Alerts tab is hidden; the tab badge should then read
            // "1".
            Raise("GHI789", NewDescription());
            // Badge text is read on the UI thread and polled, because the push arrives
            // asynchronously.
            host.WaitUntil(() => host.Run(() => TabBadge.GetBadgeText(alerts)) == "1");
        }

        [Fact]
        public void AlertsTabRefreshesShowsTheErrorViewOfflineAndDeletes()
        {
            SignIn("demo", "Demo2024");
            var description = NewDescription();
            // The id is kept so the read endpoint below can mark this very alarm as read.
            var id = Raise("JKL012", description);
            OpenTab<AlarmView>();
            Assert.False(Rows().Single(a => a.Description == description).Read);

            // Read on another device: a pull to refresh shows it read.
            Http.PostAsJsonAsync(host.Url + "/alarm/api/v2/Alarm/read", new { AlarmsId = new[] { id }, UserName = "demo" }).Result.EnsureSuccessStatusCode();
            var list = host.Find<Xamarin.Forms.ListView>();
            // Runs the pull-to-refresh command directly, as the gesture would.
            host.Run(() => list.RefreshCommand.Execute(null));
            host.WaitForIdle();
            Assert.True(Rows().Single(a => a.Description == description).Read);

            try
            {
                // Going offline inside try means the finally restores the network even if an
                // assertion fails here.
                Connectivity.NetworkAccess = NetworkAccess.None;
                host.Run(() => list.RefreshCommand.Execute(null));
                host.WaitForIdle();
                // Offline, the refresh hides the list behind the error view; Visible also checks
                // the parents.
                Assert.True(host.Run(() => Visible(host.Find<ErrorView>()) && !Visible(list)));
                Assert.Equal(T("strOffline"), Toast.Shown.Last().Text);
            }
            finally
            {
                Connectivity.NetworkAccess = NetworkAccess.Internet;
            }
            // Reloads through the view model's LoadDataCommand once the network is back.
            var retry = host.Run(() => ((AlarmViewModel)list.BindingContext).LoadDataCommand);
            host.Run(() => retry.Execute(null));
            host.WaitForIdle();
            Assert.True(host.Run(() => Visible(list)));

            // The row's swipe menu: Delete.
            var delete = host.Run(() => Cell(list, Rows().Single(a => a.Description == description)).ContextActions.Single());
            Assert.Equal(T("strDelete"), delete.Text);
            // Activates the menu item through IMenuItemController, as a tap on it would.
            host.Run(() => ((IMenuItemController)delete).Activate());
            host.WaitForIdle();
            Assert.DoesNotContain(Rows(), a => a.Description == description);
            Assert.Equal(T("strDeleted"), Toast.Shown.Last().Text);
            // The deletion is checked on the server too, through the user's group list.
            Assert.DoesNotContain(Groups("demo"), g => g["Description"].ToString() == description);
        }

        [Fact]
        public void OpeningAnAlarmMarksItReadMapsItsPointsAndAttendsWithTheComment()
        {
            SignIn("demo", "Demo2024");
            var description = NewDescription();
            // Two alarms share one description at different points; the first id names the group
            // they form.
            var id = Raise("GHI789", description, 4.60, -74.08);
            Raise("GHI789", description, 4.70, -74.05);
            OpenTab<AlarmView>();

            Tap(Rows().Single(a => a.Description == description));
            Assert.IsType<AlarmDetailView>(host.CurrentPage);
            Assert.NotNull(host.Find<Label>(description));
            // Opening the detail is enough to mark the group read on the server.
            Assert.True(Group(id)["Read"].GetValue<bool>());
            var pins = host.Run(() => host.Find<Map>().Pins.Select(p => (p.Position.Latitude, p.Position.Longitude)).ToList());
            // One pin per alarm, in the order the alarms were raised.
            Assert.Equal(new[] { (4.60, -74.08), (4.70, -74.05) }, pins);

            var comment = host.Find<Editor>();
            Assert.True(host.Run(() => Visible(comment) && Visible(AttendButton())));
            // Editor text is set on the UI thread, where the binding picks it up.
            host.Run(() => comment.Text = "Llamamos al conductor");
            Attend();
            Assert.Equal(T("strMessageAttend"), Toast.Shown.Last().Text);
            Assert.False(host.Run(() => Visible(AttendButton())));
            // The server stores the typed comment, with the attending user, under DetailStatus.
            Assert.Equal("Llamamos al conductor", Group(id)["DetailStatus"]["Comment"].ToString());
            Assert.Equal("demo", Group(id)["DetailStatus"]["UserName"].ToString());
        }

        [Fact]
        public void AttendingIsRefusedOfflineAndTakesTheDefaultCommentForOneOver200Characters()
        {
            SignIn("demo", "Demo2024");
            var description = NewDescription();
            var id = Raise("GHI789", description);
            OpenTab<AlarmView>();
            Tap(Rows().Single(a => a.Description == description));

            try
            {
                Connectivity.NetworkAccess = NetworkAccess.None;
                // Offline, the attend command only shows the offline toast.
                Attend();
                Assert.Equal(T("strOffline"), Toast.Shown.Last().Text);
            }
            finally
            {
                Connectivity.NetworkAccess = NetworkAccess.Internet;
            }
            // A null UserName shows that the offline attempt reached nothing on the server.
            Assert.Null(Group(id)["DetailStatus"]["UserName"]);

            var comment = host.Find<Editor>();
            // 201 characters is one over the 200 limit, so the stored comment becomes the
            // translated default text.
            host.Run(() => comment.Text = new string('a', 201));
            Attend();

            Assert.Equal(T("strCommentAttend"), Group(id)["DetailStatus"]["Comment"].ToString());
        }

        [Fact]
        public void AlarmNotificationTapOpensTheDetailShowsWhoAttendedAndIsIgnoredSignedOut()
        {
            var description = NewDescription();
            var id = Raise("GHI789", description);
            host.StartSignedOut();
            // While signed out, the alarm notification leaves the login page in place.
            TapNotification(("action", "AlarmsPlatform"), ("idAlarm", id));
            Assert.IsType<LoginView>(host.CurrentPage);

            SignIn("demo", "Demo2024");
            OpenTab<AlarmView>();
            // Signed in, the AlarmsPlatform action with an idAlarm extra opens that alarm's
            // detail.
            TapNotification(("action", "AlarmsPlatform"), ("idAlarm", id));
            Assert.IsType<AlarmDetailView>(host.CurrentPage);
            Assert.NotNull(host.Find<Label>(description));
            Assert.True(host.Run(() => Visible(AttendButton())));

            // Another alarm attended meanwhile leaves this one as it is (an alarm pushed after it
            // tells that its message has come).
            var other = Raise("JKL012", NewDescription());
            // Another user attends a different alarm directly on the server.
            Http.PostAsJsonAsync(host.Url + "/alarm/api/v2/Alarm/attend", new { Alarms = new[] { new { AlarmId = other } }, Comment = "Otra", UserName = "auxiliar" }).Result.EnsureSuccessStatusCode();
            Push("GHI789");
            host.WaitForIdle();
            // The open detail must not pick up the other alarm's attendant.
            Assert.True(host.Run(() => host.Find<Label>("auxiliar") == null && Visible(AttendButton())));

            // Another user attends it: the open detail shows who, and attending is no longer offered.
            var answer = Http.PostAsJsonAsync(host.Url + "/alarm/api/v2/Alarm/attend", new { Alarms = new[] { new { AlarmId = id } }, Comment = "En camino", UserName = "auxiliar" }).Result;
            answer.EnsureSuccessStatusCode();
            // Polled, because the attended state reaches the open detail by push.
            host.WaitUntil(() => host.Run(() => host.Find<Label>("auxiliar") != null && !Visible(AttendButton())));

            // Back leads to the Alerts tab; the same notification tapped again opens nothing.
            var back = host.Run(() => host.CurrentPage.Descendants().OfType<Image>().First().GestureRecognizers.OfType<TapGestureRecognizer>().Single().Command);
            host.Run(() => back.Execute(null));
            host.WaitForIdle();
            Assert.IsType<AlarmView>(host.CurrentPage);
            // The same notification again leaves the app on the Alerts tab.
            TapNotification(("action", "AlarmsPlatform"), ("idAlarm", id));
            Assert.IsType<AlarmView>(host.CurrentPage);
        }

        [Fact]
        public void SafetyRouteNotificationTapOpensTheSafetyRoutePage()
        {
            SignIn("demo", "Demo2024");
            // The SafetyRouteActivation action carries its service code in the id extra.
            TapNotification(("action", "SafetyRouteActivation"), ("id", "ABC123"));
            Assert.IsType<SafetyRouteConfigurationView>(host.CurrentPage);

            // A later start of the app is not taken for one that the notification launched.
            host.StartSignedOut();
            Assert.IsType<LoginView>(host.CurrentPage);
        }

        [Fact]
        public void NotificationSettingsSaveASwitchAndOpenThePhoneSettings()
        {
            SignIn("demo", "Demo2024");
            OpenNotificationSettings();
            // Three alarm types, in the order the settings page lists them.
            Assert.Equal(new[] { "Botón de pánico", "Exceso de velocidad", "Desconexión de batería" }, host.Run(() => SettingRows().Select(s => s.Title).ToArray()));

            // Row 1 is the speeding type; its Switch sits inside the ViewCell's view.
            var speeding = host.Run(() => ((ViewCell)Cell(host.Find<Xamarin.Forms.ListView>(), SettingRows()[1])).View.Descendants().OfType<Xamarin.Forms.Switch>().Single());
            Assert.True(host.Run(() => speeding.IsToggled));
            try
            {
                // Toggling saves the setting; WaitForIdle lets the save finish before the page is
                // left.
                host.Run(() => speeding.IsToggled = false);
                host.WaitForIdle();
                // Leaving and reopening the page shows the value as reloaded from the server.
                host.Run(() => host.CurrentPage.Navigation.PopAsync());
                OpenNotificationSettings();
                Assert.Equal(new[] { true, false, true }, host.Run(() => SettingRows().Select(s => s.IsEnabledPushNotification).ToArray()));
            }
            finally
            {
                // Puts alarm type 2 back on through the server so later tests see it enabled.
                Http.PutAsJsonAsync(host.Url + "/alarm/api/v2/Alarm/userNotification", new { AlarmTypeId = 2, IsEnabledPushNotification = true, UserName = "demo" }).Result.EnsureSuccessStatusCode();
            }

            var text = T("strGoSettingsDescriptionNotification");
            // The link to the phone settings is a label in the list header, found by its
            // translated text.
            var link = host.Run(() => ((View)host.Find<Xamarin.Forms.ListView>().Header).Descendants().OfType<Label>().Single(l => l.Text == text));
            host.Run(() => link.GestureRecognizers.OfType<TapGestureRecognizer>().Single().Command.Execute(null));
            host.WaitForIdle();
            // StartedActivities records started intents; the last one should be the app settings
            // screen.
            Assert.Equal(Android.Provider.Settings.ActionApplicationSettings, Instrumentation.StartedActivities.Last().Action);
        }

        [Fact]
        public void NotificationSettingsAreOfferedOnlyToTheAlarmsRole()
        {
            SignIn("auxiliar", "Aux2024");
            var account = OpenTab<SettingView>();
            // The entry with Id 2 is the one that OpenNotificationSettings opens.
            Assert.DoesNotContain(host.Run(() => ((SettingViewModel)account.BindingContext).Settings.ToList()), s => s.Id == 2);
        }

        /// <summary>Signs in with no alarm connection left from an earlier session (a new process
        /// has none; the app's sign-out closes it).</summary>
        void SignIn(string user, string password)
        {
            // Resolved from the app's container and disconnected on the UI thread.
            host.Run(() => Startup.Resolve<IRealTimeAlarmService>().Disconnect());
            host.SignIn(user, password);
        }

        /// <summary>
        /// Looks a translation up on the UI thread.
        /// </summary>
        string T(string key) => host.Run(() => Startup.Resolve<ITranslateService>().Get(key));

        /// <summary>
        /// Eight hex characters of a GUID, e.g. "Prueba 3f2a9c1e", so each test's alarm is told
        /// apart.
        /// </summary>
        static string NewDescription() => "Prueba " + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Earlier sign-ins leave older HomeViews on the stack, so only the last one counts.
        /// </summary>
        HomeView Home() => host.Run(() => Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack.OfType<HomeView>().Last());

        /// <summary>A user taps the tab of the page.</summary>
        TPage OpenTab<TPage>() where TPage : Page
        {
            var home = Home();
            // Each tab page type appears once among the home page's children.
            var page = host.Run(() => home.Children.OfType<TPage>().Single());
            host.Run(() => home.CurrentPage = page);
            host.WaitForIdle();
            return page;
        }

        /// <summary>
        /// A copy of the list; while Alarms is still null it gives an empty list, so checks see no
        /// rows rather than failing.
        /// </summary>
        List<AlarmModelV2> Rows() => host.Run(() => ((AlarmViewModel)Home().Children.OfType<AlarmView>().Single().BindingContext).Alarms?.ToList() ?? new List<AlarmModelV2>());

        static Cell Cell(Xamarin.Forms.ListView list, object item)
        {
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            // Finds the templated cell whose BindingContext is the very item object.
            return cells[cells.IndexOf(cells.Single(c => c.BindingContext == item))];
        }

        /// <summary>A user taps the alarm's row on the Alerts tab.</summary>
        void Tap(AlarmModelV2 alarm)
        {
            var list = host.Find<Xamarin.Forms.ListView>();
            // Taps by the item's position in ItemsSource, as a row tap would report it.
            host.Run(() => list.NotifyRowTapped(list.ItemsSource.Cast<object>().ToList().IndexOf(alarm), null));
            host.WaitForIdle();
        }

        /// <summary>
        /// Found by its translated text, so after the button is hidden the lookup reflects the
        /// current page.
        /// </summary>
        Button AttendButton() => host.Find<Button>(T("strButtonAttend"));

        void Attend()
        {
            var button = AttendButton();
            host.Run(() => button.Command.Execute(null));
            host.WaitForIdle();
        }

        /// <summary>Account → Notification configuration.</summary>
        void OpenNotificationSettings()
        {
            var account = OpenTab<SettingView>();
            var menu = host.Run(() => (SettingViewModel)account.BindingContext);
            var item = host.Run(() => menu.Settings.Single(s => s.Id == 2));
            host.Run(() => menu.GoToNavigateCommand.Execute(item));
            host.WaitForIdle();
            Assert.IsType<NotificationSettingView>(host.CurrentPage);
        }

        /// <summary>
        /// Reads the current page's view model; callers wrap it in host.Run and must be on the
        /// settings page.
        /// </summary>
        List<Alteza.Mobile.Model.Notification.NotificationSettingModel> SettingRows() =>
            ((NotificationSettingViewModel)host.CurrentPage.BindingContext).NotificationSetting.ToList();

        /// <summary>The user taps a notification whose data are the extras: Android hands the
        /// running activity the notification's intent.</summary>
        void TapNotification(params (string Key, string Value)[] data)
        {
            // Every extra is put as a string, as the app reads them.
            var intent = new Intent();
            foreach (var (key, value) in data)
                intent.PutExtra(key, value);
            // Delivers the intent to the running activity, as Android does when a notification is
            // tapped.
            Instrumentation.CallActivityOnNewIntent(host.Activity, intent);
            host.WaitForIdle();
        }

        /// <summary>
        /// Counts an element as visible only when it and every ancestor are IsVisible; a list
        /// inside a hidden grid is false.
        /// </summary>
        static bool Visible(VisualElement element)
        {
            for (Element e = element; e != null; e = e.Parent)
            {
                if (e is VisualElement v && !v.IsVisible)
                    return false;
            }
            return true;
        }

        /// <summary>A unit raises an alarm (the server's test hook); answers its id.</summary>
        string Raise(string serviceCode, string description, double? latitude = null, double? longitude = null)
        {
            // Posts null coordinates when none are given.
            var answer = Http.PostAsJsonAsync(host.Url + "/test/alarms", new { serviceCode, description, latitude, longitude }).Result;
            answer.EnsureSuccessStatusCode();
            // The server answers JSON whose alarmId field is the new alarm's id.
            return JsonNode.Parse(answer.Content.ReadAsStringAsync().Result)["alarmId"].ToString();
        }

        /// <summary>Raises an alarm once the app's hub is registered, another if the first was sent
        /// before the registration reached the server; answers the description that arrived.</summary>
        string Push(string serviceCode)
        {
            // Waits until the app reports its real-time connection is up.
            host.WaitUntil(() => host.Run(() => Startup.Resolve<IRealTimeAlarmService>().IsConnected));
            // Up to five alarms, each given two seconds while polling every 100 ms, so about ten
            // seconds in all before giving up.
            for (var i = 0; i < 5; i++)
            {
                var description = NewDescription();
                Raise(serviceCode, description);
                var until = DateTime.UtcNow.AddSeconds(2);
                while (DateTime.UtcNow < until)
                {
                    if (Rows().Any(a => a.Description == description))
                        return description;
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("The pushed alarm did not arrive.");
        }

        /// <summary>
        /// The group as the server holds it, as raw JSON for field checks.
        /// </summary>
        JsonNode Group(string alarmId) => JsonNode.Parse(Http.GetStringAsync(host.Url + "/alarm/api/v2/Alarm/groupalarmbyid?id=" + alarmId).Result);

        /// <summary>
        /// Every group of the user, listed for the "es" culture.
        /// </summary>
        JsonArray Groups(string userName) => JsonNode.Parse(Http.GetStringAsync(host.Url + "/alarm/api/v2/Alarm/groupalarmbyuser?cultureName=es&userName=" + userName).Result).AsArray();
    }
}
