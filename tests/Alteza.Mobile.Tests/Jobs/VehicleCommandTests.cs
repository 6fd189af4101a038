using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Alteza.Mobile.Cross;
using Alteza.Mobile.Cross.Providers.Translate;
using Alteza.Mobile.Cross.Services.Vehicle;
using Alteza.Mobile.Cross.Views;
using Alteza.Mobile.Model.Traffic;
using Alteza.Mobile.Model.Vehicle;
using Alteza.Mobile.Model.VehicleRoute;
using AlertDialog = Android.App.AlertDialog;
using Instrumentation = Android.App.Instrumentation;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using Looper = Android.OS.Looper;
using Map = Xamarin.Forms.GoogleMaps.Map;
using Snackbar = Google.Android.Material.Snackbar.Snackbar;

namespace Alteza.Mobile.Tests.Jobs
{
    /// <summary>
    /// The vehicle detail and the commands, as a user runs them from the vehicle list. The user
    /// "flota" (operadorComandos) has three vehicles no other test uses: VCT101 answers over GPRS
    /// and satellite, VCT202 over satellite only, VCT303 on neither.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class VehicleCommandTests
    {
        readonly AppHost host;

        public VehicleCommandTests(AppHost host)
        {
            this.host = host;
        }

        /// <summary>Signs in from a fresh start, with no live connection left from an earlier session.</summary>
        void SignIn(string user, string password)
        {
            host.Run(async () => await Startup.Resolve<IRealTimeService>().Disconnect());
            host.SignIn(user, password);
            if (host.CurrentPage is FeedbackView)
            {
                // The survey some users get: the user closes it (its first button).
                var close = host.Run(() => host.CurrentPage.Descendants().OfType<Button>().First(b => b.Command != null));
                host.Run(() => close.Command.Execute(null));
                host.WaitForIdle();
            }
            Assert.IsType<VehicleView>(host.CurrentPage);
        }

        /// <summary>Account tab, Configuration, the real-time switch on, Save, back to the list.</summary>
        void TurnOnRealTime()
        {
            var home = host.Run(() => (HomeView)Application.Current.MainPage.Navigation.NavigationStack.Last());
            host.Run(() => home.CurrentPage = home.Children.OfType<SettingView>().Single());
            host.WaitForIdle();
            TapCell<Alteza.Mobile.Model.Setting.SettingModel>(null, text: T("strConfiguration"));
            host.Run(() => host.Find<Switch>().IsToggled = true);
            Tap(T("strSave"));
            Answer(host.Dialogs.Last().Buttons.First());
            host.Run(async () => await host.CurrentPage.Navigation.PopAsync());
            host.Run(() => home.CurrentPage = home.Children.OfType<VehicleView>().Single());
            host.WaitForIdle();
        }

        string T(string key) => host.Run(() => Startup.Resolve<ITranslateService>().Get(key));

        /// <summary>The texts of the labels and buttons the user sees on the current page.</summary>
        List<string> Texts() => host.Run(() => host.CurrentPage.Descendants().OfType<VisualElement>().Where(Shown)
            .Select(e => e is Label label ? label.Text : (e as Button)?.Text).Where(t => !string.IsNullOrEmpty(t)).ToList());

        static bool Shown(Element element)
        {
            for (; element != null; element = element.Parent)
                if (element is VisualElement visual && !visual.IsVisible)
                    return false;
            return true;
        }

        void WaitFor(string text, int seconds = 30)
        {
            if (!Looper.MainLooper.WaitUntil(() => Texts().Contains(text), TimeSpan.FromSeconds(seconds)))
                throw new TimeoutException($"'{text}' not shown; the page shows: {string.Join(" | ", Texts())}; stack: {string.Join(",", host.Run(() => Application.Current.MainPage.Navigation.NavigationStack.Select(p => p.GetType().Name)))}; dialogs: {string.Join(",", host.Dialogs.Select(d => d.Title))}");
        }

        /// <summary>A user taps the visible button with this text; then waits for what it started,
        /// or until the page shows waitFor.</summary>
        void Tap(string text, string waitFor = null)
        {
            var button = host.Run(() => host.CurrentPage.Descendants().OfType<Button>().First(b => b.Text == text && Shown(b)));
            host.Run(() => button.Command.Execute(button.CommandParameter));
            Settle(waitFor == null ? (Func<bool>)null : () => Texts().Contains(waitFor));
            if (waitFor != null)
                WaitFor(waitFor);
        }

        /// <summary>
        /// Waits until all the tap started is done, or it waits on the user (a dialog is open),
        /// or what the test waits for holds: a command runs for as long as the unit's wait time.
        /// </summary>
        void Settle(Func<bool> until = null, int seconds = 90)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!Looper.MainLooper.WaitForIdle(TimeSpan.FromMilliseconds(200)))
            {
                if (host.Dialogs.Count > 0 || (until != null && host.Run(until)))
                    return;
                if (DateTime.UtcNow > end)
                    throw new TimeoutException("The app is still busy; the page shows: " + string.Join(" | ", Texts()));
            }
        }

        /// <summary>A user taps the button of the dialog on top.</summary>
        void Answer(string button)
        {
            host.WaitUntil(() => host.Dialogs.Count > 0);
            host.Dialogs.Last().Answer(button);
            Looper.MainLooper.WaitUntil(() => !host.Dialogs.Any(d => d.Buttons.Contains(button)), TimeSpan.FromSeconds(5));
            Settle();
        }

        /// <summary>The list of the items shown on the current page.</summary>
        ListView ShownList<T>() => host.Run(() => host.CurrentPage.Descendants().OfType<ListView>().First(l => l.ItemsSource is IEnumerable<T> && Shown(l)));

        /// <summary>The items of the list of that type the user sees.</summary>
        List<T> Rows<T>() => host.Run(() => ShownList<T>().ItemsSource.Cast<T>().ToList());

        /// <summary>A user taps the row (or its first tappable part) of a list shown on the current
        /// page: the row of the item, or the row that shows the text.</summary>
        void TapCell<T>(Func<T, bool> item, bool row = false, string text = null)
        {
            var list = ShownList<T>();
            var index = host.Run(() =>
            {
                var cells = list.TemplatedItems;
                return text == null
                    ? list.ItemsSource.Cast<T>().ToList().FindIndex(x => item(x))
                    : Enumerable.Range(0, cells.Count).First(i => ((ViewCell)cells[i]).View.Descendants().OfType<Label>().Any(l => l.Text == text));
            });
            if (row)
                host.Run(() => list.NotifyRowTapped(index, null));
            else
                host.TapRow(list, index);
            Settle();
        }

        /// <summary>A user taps the row's "⋮" and waits for the command menu.</summary>
        AlertDialog OpenMenu(string serviceCode)
        {
            TapCell<EventModel>(v => v.ServiceCode == serviceCode);
            host.WaitUntil(() => host.Dialogs.Count > 0);
            return host.Dialogs.Last();
        }

        void OpenDetail(string serviceCode)
        {
            TapCell<EventModel>(v => v.ServiceCode == serviceCode, row: true);
            host.WaitUntil(() => host.CurrentPage is VehicleDetailView);
            host.WaitForIdle();
        }

        /// <summary>Every command page still open follows the reply and asks; a user answers each the
        /// same way, the one on top first.</summary>
        void AnswerAll(string title, string button, string waitFor = null, int seconds = 30)
        {
            Looper.MainLooper.WaitUntil(() => host.Dialogs.Any(d => d.Title == title), TimeSpan.FromSeconds(seconds));
            Assert.Contains(host.Dialogs, d => d.Title == title);
            while (host.Dialogs.LastOrDefault(d => d.Title == title) is AlertDialog dialog)
            {
                dialog.Answer(button);
                Looper.MainLooper.WaitUntil(() => !dialog.IsShowing, TimeSpan.FromSeconds(5));
                Settle(() => host.Dialogs.Any(d => d.Title == title) || (waitFor != null && Texts().Contains(waitFor)));
            }
            if (waitFor != null)
                WaitFor(waitFor);
        }

        /// <summary>The snackbar on top with the text, once shown: the list of an earlier session
        /// follows the reply too and shows its own beneath.</summary>
        Snackbar WaitForSnackbar(int shownBefore, string text)
        {
            host.WaitUntil(() => Snackbar.Shown.Skip(shownBefore).Any(s => s.Text == text));
            Settle();
            return Snackbar.Shown.Skip(shownBefore).Last(s => s.Text == text);
        }

        string ServerState(string serviceCode)
        {
            var store = host.Server.Services.GetRequiredService<Alteza.Mobile.Server.Store>();
            lock (store)
                return Alteza.Mobile.Server.Store.Str(store.Vehicle(serviceCode), "state");
        }

        void Post(string path, string json)
        {
            using (var client = new HttpClient())
                client.PostAsync(host.Url.TrimEnd('/') + path, new StringContent(json, Encoding.UTF8, "application/json")).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }

        [Fact]
        public void DetailShowsTheVehicleItsFuelAndPinAndFollowsItsReports()
        {
            SignIn("flota", "Flota2024");
            TurnOnRealTime();
            OpenDetail("VCT101");

            var texts = Texts();
            Assert.Contains("Volqueta 11", texts);
            Assert.Contains("Calle 127 # 7-30, Bogotá", texts);
            Assert.Contains(T("strFuelLevel"), texts);
            Assert.Contains("48", texts);
            Assert.Equal(new[] { "LOCATE", "TURN ON", "TURN OFF" }, host.Run(() => ((StackLayout)host.CurrentPage.FindByName("stkCommands")).Children.Select(c => ((Button)((Grid)c).Children[0]).Text).ToArray()));
            var map = host.Find<Map>();
            var pin = host.Run(() => map.Pins.Single());
            Assert.Equal(4.68, pin.Position.Latitude, 4);

            // The pin opens the actions panel.
            host.Run(() => map.SendPinClicked(pin));
            host.WaitForIdle();
            Assert.Contains(T("strIndications"), Rows<MenuActionsModel>().Select(a => a.Title));

            // The unit reports a new position: the detail and its pin follow.
            Post("/test/vehicles/VCT101/position", "{\"latitude\":4.7,\"longitude\":-74.03,\"address\":\"Calle 140 # 10-20\"}");
            WaitFor("Calle 140 # 10-20, Bogotá");
            Assert.Equal(4.7, host.Run(() => map.Pins.Single().Position.Latitude), 4);
        }

        [Fact]
        public void CommandMenuOffersWhatTheRolesAndTheCountryAllow()
        {
            SignIn("flota", "Flota2024");
            Assert.Equal(new[] { T("strInterrogate"), T("strTurnOn"), T("strTurnOff"), T("strCancel") }, OpenMenu("VCT101").Buttons);
            Answer(T("strCancel"));

            // auxiliarComandos may turn off, not on.
            SignIn("auxiliar", "Aux2024");
            Assert.Equal(new[] { T("strInterrogate"), T("strTurnOff"), T("strCancel") }, OpenMenu("ABC123").Buttons);
            Answer(T("strCancel"));

            // Country 2 offers only locating.
            SignIn("quito", "Quito2024");
            Assert.Equal(new[] { T("strInterrogate"), T("strCancel") }, OpenMenu("PQR345").Buttons);
            Answer(T("strCancel"));
        }

        [Fact]
        public void OfflineTheCommandsOnlySayTheAppIsOffline()
        {
            SignIn("flota", "Flota2024");
            Assert.Equal(new[] { T("strOffline") }, Offline(() => TapCell<EventModel>(v => v.ServiceCode == "VCT101")));
            Assert.Empty(host.Dialogs);

            OpenDetail("VCT101");
            Assert.Equal(new[] { T("strOffline"), T("strOffline") }, Offline(() =>
            {
                Tap("TURN OFF");
                Tap(T("strRoutes"));
            }));
            Assert.IsType<VehicleDetailView>(host.CurrentPage);
            Assert.Empty(host.Dialogs);
        }

        /// <summary>The toasts the user's acts bring while the device is offline.</summary>
        string[] Offline(System.Action act)
        {
            try
            {
                Connectivity.NetworkAccess = NetworkAccess.None;
                host.WaitForIdle();
                var toasts = Android.Widget.Toast.Shown.Count;
                act();
                return Android.Widget.Toast.Shown.Skip(toasts).Select(t => t.Text).ToArray();
            }
            finally
            {
                Connectivity.NetworkAccess = NetworkAccess.Internet;
                host.WaitForIdle();
            }
        }

        [Fact]
        public void LocateFromTheListShowsTheResultWhoseViewOpensTheDetail()
        {
            SignIn("flota", "Flota2024");
            var shown = Snackbar.Shown.Count;
            OpenMenu("VCT101");
            host.Dialogs.Last().Answer(T("strInterrogate"));

            // The row spins until the unit answers.
            host.WaitUntil(() => Rows<EventModel>().Single(v => v.ServiceCode == "VCT101").InProcess);
            var snackbar = WaitForSnackbar(shown, "Volqueta 11 " + T("strLocatedOK"));
            Assert.Equal(T("strView"), snackbar.ActionText);
            Assert.False(Rows<EventModel>().Single(v => v.ServiceCode == "VCT101").InProcess);
            host.Run(() => snackbar.PerformAction());
            host.WaitUntil(() => host.CurrentPage is VehicleDetailView);
            WaitFor("Volqueta 11");
        }

        [Fact]
        public void LocateFromTheListRetriesOverSatelliteOrReportsTheFailure()
        {
            SignIn("flota", "Flota2024");
            var shown = Snackbar.Shown.Count;

            // GPRS doesn't reach a satellite unit: the user accepts the satellite retry.
            OpenMenu("VCT202");
            Answer(T("strInterrogate"));
            AnswerAll(T("strTitleMessageReintentSatellite"), "Yes");
            WaitForSnackbar(shown, "Volqueta 12 " + T("strLocatedOK"));

            // A unit that answers on no link isn't located.
            OpenMenu("VCT303");
            Answer(T("strInterrogate"));
            WaitForSnackbar(shown, "Volqueta 13 " + T("strLocatedError"));
            Assert.Empty(host.Dialogs);
        }

        [Fact]
        public void LocateFromTheDetail()
        {
            SignIn("flota", "Flota2024");
            OpenDetail("VCT101");
            var shown = Snackbar.Shown.Count;

            // The command button locates in place.
            Tap("LOCATE");
            WaitForSnackbar(shown, "Volqueta 11 " + T("strLocatedOK"));
            Assert.IsType<VehicleDetailView>(host.CurrentPage);

            // The Locate button opens the locate page, which shows the located vehicle.
            Tap(T("strInterrogate"));
            Assert.IsType<CommandLocationView>(host.CurrentPage);
            WaitFor(T("strLocatedDescription"), 40);
            Assert.Contains("Calle 127 # 7-30, Bogotá", Texts());
            Tap(T("strCancel"));
            Assert.IsType<VehicleDetailView>(host.CurrentPage);
        }

        [Fact]
        public void LocatePageOffersRetryAndAcceptWhenTheUnitIsNotLocated()
        {
            SignIn("flota", "Flota2024");
            OpenDetail("VCT303");

            Tap(T("strInterrogate"));
            WaitFor(T("strNotLocatedDescription"));
            Tap(T("strRetry"));
            WaitFor(T("strNotLocatedDescription"));
            Tap(T("strAccept"));
            Assert.IsType<VehicleDetailView>(host.CurrentPage);
        }

        [Fact]
        public void TurnOffLocatesThenTurnsTheVehicleOffAndTurnOnStartsItAgain()
        {
            SignIn("flota", "Flota2024");
            OpenDetail("VCT101");

            // Located, the page counts down to going back to the map unless the user turns it off.
            Tap("TURN OFF", waitFor: T("strLocatedDescription"));
            Assert.IsType<CommandLocationView>(host.CurrentPage);
            Tap(T("strTurnOff"));
            Assert.IsType<CommandTurnOffView>(host.CurrentPage);
            WaitFor(T("strOffDescription"));
            Tap(T("strAccept"));
            Assert.IsType<VehicleDetailView>(host.CurrentPage);
            Assert.Equal("Apagado", ServerState("VCT101"));

            Tap("TURN ON");
            Assert.IsType<CommandTurnOnView>(host.CurrentPage);
            WaitFor(T("strOnDescription"));
            Assert.NotEqual("Apagado", ServerState("VCT101"));
            Tap(T("strAccept"));
            host.WaitUntil(() => !(host.CurrentPage is CommandTurnOnView));
        }

        [Fact]
        public void TurnOffRetriesOverSatelliteOrEndsNotOff()
        {
            SignIn("flota", "Flota2024");
            OpenDetail("VCT202");

            // Located over satellite; the GPRS turn-off doesn't reach the unit and the user
            // declines the satellite turn-off.
            Tap("TURN OFF");
            AnswerAll(T("strTitleMessageReintentSatellite"), "Yes", waitFor: T("strLocatedDescription"));
            Tap(T("strTurnOff"));
            AnswerAll(T("strTitleMessageReintentTurnOffSatellite"), "No");
            WaitFor(T("strNotOffDescription"));

            // Retry locates again; this time the satellite turn-off is accepted.
            Tap(T("strRetry"));
            AnswerAll(T("strTitleMessageReintentSatellite"), "Yes", waitFor: T("strLocatedDescription"));
            Tap(T("strTurnOff"));
            AnswerAll(T("strTitleMessageReintentTurnOffSatellite"), "Yes", waitFor: T("strOffDescription"));
            Assert.Equal("Apagado", ServerState("VCT202"));
        }

        [Fact]
        public void TurnOnOfAnUnreachableUnitEndsBlocked()
        {
            SignIn("flota", "Flota2024");
            OpenMenu("VCT303");
            Answer(T("strTurnOn"));

            Assert.IsType<CommandTurnOnView>(host.CurrentPage);
            WaitFor(T("strNotOnDescription"));
        }

        [Fact]
        public void TodaysRouteShowsTheDayAndSharesTheSelectedPart()
        {
            SignIn("demo", "Demo2024");
            OpenDetail("ABC123");

            Tap(T("strRoutes"));
            Assert.IsType<VehicleRouteView>(host.CurrentPage);
            var map = host.Find<Map>();
            Assert.True(host.Run(() => map.Polylines.Any(p => p.Positions.Count > 2)));
            var segments = Rows<VehicleRouteEventModel>();
            Assert.Equal(4, segments.Count);
            Assert.Equal("Avenida Boyacá # 12-40", segments[1].EndAddress);
            // The report comes in the user's zone: each segment starts at the data's time.
            var cells = host.Run(() => ShownList<VehicleRouteEventModel>().TemplatedItems
                .Select(c => ((ViewCell)c).View.Descendants().OfType<Label>().Select(l => l.Text).ToList()).ToList());
            Assert.Contains(host.Run(() => DateTime.Today.ToString("dd/MM/yyyy h:mm tt")), cells[0]);
            Assert.Contains(host.Run(() => DateTime.Today.Add(new TimeSpan(6, 10, 0)).ToString("dd/MM/yyyy h:mm tt")), cells[1]);

            // The stop is shown by a pin of its own.
            Func<int> stopPins = () => host.Run(() => map.Pins.Count(p => Math.Abs(p.Position.Latitude - 4.63) < 1e-6));
            Assert.Equal(0, stopPins());
            TapCell<VehicleRouteEventModel>(s => s == segments[2]);
            Assert.True(segments[2].Selected);
            Assert.Equal(1, stopPins());

            var shares = Share.Requests.Count;
            TapShare();
            Assert.Equal("compartir", Share.Requests.Skip(shares).Single().Title);
        }

        [Fact]
        public void TodaysRouteOfADayWithoutEventsSaysThereIsNone()
        {
            SignIn("flota", "Flota2024");
            OpenDetail("VCT101");

            Tap(T("strRoutes"));
            host.WaitUntil(() => host.Dialogs.Count > 0);
            Assert.Equal(T("strDiagNoRoute"), host.Dialogs.Last().Message);
            Assert.IsType<VehicleDetailView>(host.CurrentPage);
        }

        [Fact]
        public void ShareSendsTheMapSnapshotOfTheDetail()
        {
            SignIn("flota", "Flota2024");
            OpenDetail("VCT101");
            var shares = Share.Requests.Count;

            TapShare();

            var request = Share.Requests.Skip(shares).Single();
            Assert.Equal(T("strShareLocation"), request.Title);
            Assert.Equal(".png", System.IO.Path.GetExtension(request.File.FullPath));
            Assert.True(System.IO.File.Exists(request.File.FullPath));
        }

        [Fact]
        public void DirectionsOpenTheMapsAppAtTheVehicle()
        {
            SignIn("flota", "Flota2024");
            OpenDetail("VCT303");
            var started = Instrumentation.StartedActivities.Count;

            host.Run(() => host.Find<Map>().SendPinClicked(host.Find<Map>().Pins.Single()));
            host.WaitForIdle();
            TapCell<MenuActionsModel>(a => a.Title == T("strIndications"));
            Answer(T("strAccept"));

            var intent = Instrumentation.StartedActivities.Skip(started).Single();
            Assert.StartsWith("geo:4.62,-74.07", intent.Data.ToString());
        }

        [Fact]
        public void CallCentralOffersWhatsAppAndTheCall()
        {
            SignIn("flota", "Flota2024");
            OpenDetail("VCT101");

            var call = host.Run(() => host.CurrentPage.Descendants().OfType<Grid>().Single(g => Shown(g) && g.Children.OfType<Image>().Any(i => i.Source is FileImageSource f && f.File == "call_phone")));
            host.Run(() => call.GestureRecognizers.OfType<TapGestureRecognizer>().Single().Command.Execute(null));
            host.WaitForIdle();

            var opened = Browser.Opened.Count;
            TapText(T("strUseWhatsApp"));
            Assert.Equal("https://wa.me/573001234567", Browser.Opened.Skip(opened).Single());
            var dialled = PhoneDialer.Dialled.Count;
            TapText(T("strUseCallPhone") + " " + T("strNationalline"));
            Assert.Equal("+5716012345", PhoneDialer.Dialled.Skip(dialled).Single());
        }

        /// <summary>A user taps the visible label with the text (what its row runs).</summary>
        void TapText(string text)
        {
            host.Run(() =>
            {
                Element view = host.CurrentPage.Descendants().OfType<Label>().First(l => l.Text != null && l.Text.StartsWith(text) && Shown(l));
                while (!(view is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any()))
                    view = view.Parent;
                ((View)view).GestureRecognizers.OfType<TapGestureRecognizer>().First().Command.Execute(null);
            });
            Settle();
        }

        /// <summary>A user taps the share button of the page.</summary>
        void TapShare()
        {
            var share = host.Run(() => host.CurrentPage.Descendants().OfType<Button>().Single(b => b.ImageSource is FileImageSource f && f.File == "share" && Shown(b)));
            host.Run(() => share.Command.Execute(null));
            Settle();
        }
    }
}
