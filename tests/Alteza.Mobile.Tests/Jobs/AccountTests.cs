/*
 * Drives the Account tab and the satisfaction survey through the shared AppHost and its in-process
 * server, whose Store holds users, survey questions and answers. Helpers sign in, switch HomeView
 * tabs, read ListView rows through their templated cells and tap rows through their gesture
 * command. Every view read or write goes through host.Run and is followed by a wait for idle or
 * for a condition. Tests that change the Store copy the affected part first and restore it in
 * finally, under a lock on the Store, because state in the shared fixture carries into later
 * tests.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using Alteza.Mobile.Cross;
using Alteza.Mobile.Cross.Providers.Translate;
using Alteza.Mobile.Cross.Services.Vehicle;
using Alteza.Mobile.Cross.ViewModels;
using Alteza.Mobile.Cross.Views;
using Alteza.Mobile.Droid;
using Alteza.Mobile.Model.Preference;
using Alteza.Mobile.Model.Setting;
using Alteza.Mobile.Server;
using Instrumentation = Android.App.Instrumentation;
using Microsoft.Extensions.DependencyInjection;
using Plugin.DeviceInfo;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace Alteza.Mobile.Tests.Jobs
{
    /// <summary>
    /// The Account tab and what its menu opens (preferences, user contacts, contact us, feedback
    /// e-mail, contract), and the satisfaction survey that the Vehicles and Alerts tabs offer.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class AccountTests
    {
        /// <summary>
        /// Fixture shared by the collection, so sign-ins and server data persist between tests
        /// unless restored.
        /// </summary>
        readonly AppHost host;

        public AccountTests(AppHost host)
        {
            this.host = host;
        }

        [Fact]
        public void AccountTabShowsVersionUserDeviceAndTheMenuTheRolesAndCountryAllow()
        {
            Account("demo", "Demo2024");
            var labels = Labels();
            Assert.Contains(AppInfo.VersionString, labels);
            // The footer year comes from the device clock at run time.
            Assert.Contains($"Alteza {DateTime.Now.Year}", labels);
            Assert.Contains("demo", labels);
            Assert.Contains("ID: " + CrossDeviceInfo.Current.Id, labels);
            // Expected menu keys are translated through T and compared in display order. This user
            // has every entry.
            Assert.Equal(new[] { "strConfiguration", "strNotificationConfiguration", "strUserContacts", "strContactUsLower", "strFeedback", "strContract", "strSignOut" }.Select(T), MenuTexts());

            // Without the alarm role there are no notification settings; country 2's menu has no contract.
            Account("taller", "Taller2024");
            Assert.Equal(new[] { "strConfiguration", "strUserContacts", "strContactUsLower", "strFeedback", "strContract", "strSignOut" }.Select(T), MenuTexts());
            Account("quito", "Quito2024");
            Assert.Equal(new[] { "strConfiguration", "strNotificationConfiguration", "strUserContacts", "strContactUsLower", "strFeedback", "strSignOut" }.Select(T), MenuTexts());
        }

        [Fact]
        public void PreferencesAreSavedOnTheServerAndLocallyAndRealTimeFollowsTheSwitch()
        {
            var store = host.Server.Services.GetRequiredService<Store>();
            // The user's stored record is deep-cloned before any change, so finally can put it
            // back whatever fails.
            var saved = Lock(store, () => store.User("demo").DeepClone());
            try
            {
                Account("demo", "Demo2024");
                var realTime = host.Run(() => Startup.Resolve<IRealTimeService>());
                // The stored profile starts with real time off, so the connection must drop before
                // the switch is checked.
                host.WaitUntil(() => !realTime.IsConnected);
                var page = OpenPreferences();
                Assert.Equal(new[] { "(UTC-05:00) Bogotá, Lima, Quito", "(UTC-06:00) Centroamérica", "(UTC-04:00) Caracas" }, Picker<TimeZoneModel>(page, 0).Items);
                Assert.Equal("(UTC-05:00) Bogotá, Lima, Quito", Picker<TimeZoneModel>(page, 0).Selected.DescriptionZone);
                Assert.Equal(T("strKilometers"), Picker<UnitMeasureModel>(page, 1).Selected.ValueText);
                Assert.False(host.Run(() => page.Descendants().OfType<Switch>().Single().IsToggled));

                host.Run(() =>
                {
                    var pickers = page.Descendants().OfType<Picker>().ToList();
                    // Picker 0 at index 2 is the UTC-04:00 zone; picker 1 at index 1 is miles.
                    pickers[0].SelectedIndex = 2;
                    pickers[1].SelectedIndex = 1;
                    page.Descendants().OfType<Switch>().Single().IsToggled = true;
                });
                Save();
                // The server keeps ids rather than display text: the chosen zone is stored as
                // "Venezuela Standard Time" and miles as "Millas", with hoursDifference -4 taken
                // from UTC-04:00.
                Assert.Equal("Venezuela Standard Time", Lock(store, () => Store.Str(store.User("demo"), "zone")));
                Assert.Equal("Millas", Lock(store, () => Store.Str(store.User("demo"), "measure")));
                Assert.Equal(-4, Lock(store, () => Store.Num(store.User("demo"), "hoursDifference")));
                // Real time connects only after the switch is saved on.
                host.WaitUntil(() => realTime.IsConnected);

                // The app started again keeps them; switched off, real time stops.
                Instrumentation.CallActivityOnCreate(Instrumentation.NewActivity<MainActivity>(), null);
                // A new MainActivity runs its start-up again, so the values shown next come from
                // what the app kept, not from the earlier page.
                host.WaitForIdle();
                ShowAccount();
                page = OpenPreferences();
                Assert.Equal("(UTC-04:00) Caracas", Picker<TimeZoneModel>(page, 0).Selected.DescriptionZone);
                Assert.Equal(T("strMiles"), Picker<UnitMeasureModel>(page, 1).Selected.ValueText);
                Assert.True(host.Run(() => page.Descendants().OfType<Switch>().Single().IsToggled));
                host.Run(() => page.Descendants().OfType<Switch>().Single().IsToggled = false);
                Save();
                host.WaitUntil(() => !realTime.IsConnected);

                // The next sign-in's profile brings the saved zone and unit.
                Account("demo", "Demo2024");
                page = OpenPreferences();
                Assert.Equal("(UTC-04:00) Caracas", Picker<TimeZoneModel>(page, 0).Selected.DescriptionZone);
                Assert.Equal(T("strMiles"), Picker<UnitMeasureModel>(page, 1).Selected.ValueText);
            }
            finally
            {
                // The saved clone goes back at the same index in the users array.
                Lock(store, () => store.Data["users"].AsArray()[store.Data["users"].AsArray().IndexOf(store.User("demo"))] = saved);
            }
        }

        [Fact]
        public void PreferencesOfflineAreNeitherLoadedNorSaved()
        {
            Account("demo", "Demo2024");
            try
            {
                // The app is offline from here. finally restores Internet access so later tests
                // are unaffected.
                Connectivity.NetworkAccess = NetworkAccess.None;
                var page = OpenPreferences();
                // No time zones were loaded, so the page has nothing to save from the server.
                Assert.Null(host.Run(() => ((PreferenceViewModel)page.BindingContext).TimeZones));
                // Toasts shown so far are counted, so only ones raised by this save are checked.
                var shown = Android.Widget.Toast.Shown.Count;
                host.Run(() => host.Find<Button>(T("strSave")).Command.Execute(null));
                host.WaitForIdle();
                // No success dialog opens; the offline toast is the only reply.
                Assert.Empty(host.Dialogs);
                Assert.Contains(T("strOffline"), Android.Widget.Toast.Shown.Skip(shown).Select(t => t.Text));
            }
            finally
            {
                Connectivity.NetworkAccess = NetworkAccess.Internet;
                host.WaitForIdle();
            }
        }

        [Fact]
        public void UserContactsListsTheContactsOfTheServer()
        {
            Account("demo", "Demo2024");
            TapMenu("strUserContacts");
            Assert.IsType<UserContactSettingView>(host.CurrentPage);
            // Each row's first label holds the contact's name, in the order the server returned
            // them.
            Assert.Equal(new[] { "Laura Gómez", "Carlos Ruiz" }, host.Run(() => Cells(host.Find<ListView>()).Select(v => v.Descendants().OfType<Label>().First().Text).ToArray()));
        }

        [Fact]
        public void ContactUsDialsTheLineMailsSupportAndOpensTheSocialLinks()
        {
            Account("demo", "Demo2024");
            TapMenu("strContactUsLower");
            Assert.IsType<ContactDetailView>(host.CurrentPage);
            Assert.Equal(T("strContactUsLower"), host.Run(() => host.CurrentPage.Title));
            var rows = host.Run(() => Cells(host.Find<ListView>()).Select(v => v.Descendants().OfType<Label>().Select(l => l.Text).ToArray()).ToList());
            Assert.Equal(new[] { new[] { T("strNationalline"), "+5716012345" }, new[] { T("strContactsCustomerServiceEmail"), "soporte@example.com" } }, rows);

            // Row 0 is the phone line and must start a dial intent with its tel: URI. Row 1 opens
            // a mailto with the translated subject and an empty body.
            TapCell(0);
            var dial = Instrumentation.StartedActivities.Last();
            Assert.Equal(Android.Content.Intent.ActionDial, dial.Action);
            Assert.Equal("tel:+5716012345", Uri.UnescapeDataString(dial.Data.ToString()));
            TapCell(1);
            Assert.Equal($"mailto:soporte@example.com?subject={T("strEmailContact")}&body=", Launcher.Opened.Last());

            foreach (var network in new[] { "facebook", "youtube", "linkedin" })
            {
                // Social buttons are told apart only by the file name of their image.
                host.Run(() => host.CurrentPage.Descendants().OfType<Button>().Single(b => ((FileImageSource)b.ImageSource).File == network).Command.Execute(null));
                host.WaitForIdle();
            }
            // The three latest browser opens, in tap order.
            Assert.Equal(new[] { "https://facebook.example/vendor-co", "https://youtube.example/vendor-co", "https://linkedin.example/vendor-co" }, Browser.Opened.TakeLast(3));
        }

        [Fact]
        public void ContactUsActionsAreOffForTheStoreReviewAccount()
        {
            Account("demousa", "Demousa2024");
            TapMenu("strContactUsLower");
            // Activities started so far are counted, so a tap on the phone row can be shown to
            // start none.
            var started = Instrumentation.StartedActivities.Count;
            TapCell(0);
            Assert.Equal(started, Instrumentation.StartedActivities.Count);
            // Every button on this account's contact page is disabled.
            Assert.All(host.Run(() => host.CurrentPage.Descendants().OfType<Button>().Select(b => b.IsEnabled).ToList()), Assert.False);
        }

        [Fact]
        public void FeedbackWritesAnEmailToTheCountrysSupportAddress()
        {
            Account("quito", "Quito2024");
            var opened = Launcher.Opened.Count;
            TapMenu("strFeedback");
            // Feedback opens no page: the menu tap alone launches one mailto to this user's
            // country address.
            Assert.Equal(new[] { $"mailto:soporte.ec@example.com?subject={T("strEmailContact")}&body=" }, Launcher.Opened.Skip(opened));
        }

        [Fact]
        public void ContractOpensInTheWebView()
        {
            Account("demo", "Demo2024");
            TapMenu("strContract");
            Assert.IsType<BrowserView>(host.CurrentPage);
            Assert.Equal(T("strTitleContract"), host.Run(() => host.CurrentPage.Title));
            var url = host.Run(() => ((UrlWebViewSource)host.Find<WebView>().Source).Url);
            // The contract URL is built on the host's server address, and fetching it shows the
            // server really serves that page.
            Assert.Equal(host.Url + "/alteza/contrato", url);
            using (var client = new HttpClient())
                Assert.Contains("Contrato", client.GetStringAsync(url).GetAwaiter().GetResult());
        }

        [Fact]
        public void SurveyOnTheVehiclesTabSendsTheReactionAndComment()
        {
            var store = host.Server.Services.GetRequiredService<Store>();
            try
            {
                host.SignIn("auxiliar", "Aux2024");
                // This user has an unanswered survey, so sign-in lands on the survey page rather
                // than on Vehicles.
                var page = Assert.IsType<FeedbackView>(host.CurrentPage);
                Assert.Contains("¿Qué tan satisfecho estás con la aplicación?", Labels());
                var send = host.Find<Button>(T("strFeedbackSend"));
                Assert.False(host.Run(() => send.IsEnabled));

                var feedback = host.Run(() => ((FeedbackViewModel)page.BindingContext).Feedback);
                // Send stays disabled until a reaction is chosen; picking value 2 changes the
                // reaction images and enables it.
                host.Run(() => ((FeedbackViewModel)page.BindingContext).ImageTapCommand.Execute(feedback.Reactions.Single(r => r.Value == 2)));
                host.WaitForIdle();
                Assert.Equal(new[] { true, true, false }, host.Run(() => feedback.Reactions.Select(r => r.ChangeImage).ToArray()));
                Assert.True(host.Run(() => send.IsEnabled));
                host.Run(() => host.Find<Editor>().Text = "Más alarmas, por favor");
                host.Run(() => send.Command.Execute(null));
                host.WaitForIdle();
                // Sending returns to Vehicles and stores exactly one answer on the server, with
                // FeedbackId 1 and the picked value 2.
                Assert.IsType<VehicleView>(host.CurrentPage);
                var answer = Lock(store, () => store.Data["surveyAnswers"].AsArray().Single());
                Assert.Equal(("auxiliar", 1, 2, "Más alarmas, por favor"), (Store.Str(answer, "UserName"), Store.Num(answer, "FeedbackId"), Store.Num(answer, "SelectValue"), Store.Str(answer, "Comments")));

                // Answered: the server offers it no more.
                host.SignIn("auxiliar", "Aux2024");
                Assert.IsType<VehicleView>(host.CurrentPage);
            }
            finally
            {
                // Clearing the answered mark (key user|Application) and the answers makes the
                // survey appear again for later tests.
                Lock(store, () => store.Answered.Remove("auxiliar|Application"));
                Lock(store, () => store.Data["surveyAnswers"] = new JsonArray());
            }
        }

        [Fact]
        public void SurveyIsOfferedOnceADayOnEachTabAndCloses()
        {
            host.SignIn("auxiliar", "Aux2024");
            // The first survey after sign-in appears on the Vehicles tab.
            Assert.IsType<FeedbackView>(host.CurrentPage);
            Close();
            Assert.IsType<VehicleView>(host.CurrentPage);

            // The Alerts tab offers it again even though it was just closed on Vehicles.
            ShowTab<AlarmView>();
            Assert.IsType<FeedbackView>(host.CurrentPage);
            Close();
            Assert.IsType<AlarmView>(host.CurrentPage);

            // After both tabs have shown it, going back to Alerts no longer opens it.
            ShowTab<VehicleView>();
            ShowTab<AlarmView>();
            Assert.IsType<AlarmView>(host.CurrentPage);
        }

        [Fact]
        public void SurveyWhoseQuestionsFailToLoadReportsAndCloses()
        {
            var store = host.Server.Services.GetRequiredService<Store>();
            var questions = Lock(store, () => store.Data["questions"]);
            try
            {
                // An empty question list makes the survey fail to load. The app stays on Vehicles
                // and shows the general error dialog.
                Lock(store, () => store.Data["questions"] = new JsonArray());
                host.SignIn("auxiliar", "Aux2024");
                Assert.IsType<VehicleView>(host.CurrentPage);
                Assert.Equal(T("strException"), host.Dialogs.Single().Message);
            }
            finally
            {
                Lock(store, () => store.Data["questions"] = questions);
                // Restarting signed out leaves later tests a fresh start after the error dialog.
                host.StartSignedOut();
            }
        }

        /// <summary>
        /// Translations come from the app's own service on the UI thread, so expectations follow
        /// the active language.
        /// </summary>
        string T(string key) => host.Run(() => Startup.Resolve<ITranslateService>().Get(key));

        static T Lock<T>(Store store, Func<T> read)
        {
            // Every Store read or write in these tests holds the lock on the Store object itself.
            lock (store)
                return read();
        }

        /// <summary>Signed in, the user opens the Account tab and waits for its menu.</summary>
        void Account(string user, string password)
        {
            host.SignIn(user, password);
            ShowAccount();
        }

        void ShowAccount()
        {
            // The menu depends on both Settings and Contact, so the test waits until both are
            // loaded.
            var account = (SettingViewModel)ShowTab<SettingView>().BindingContext;
            host.WaitUntil(() => account.Settings != null && account.Contact != null);
            host.WaitForIdle();
        }

        TPage ShowTab<TPage>() where TPage : Page
        {
            // The one HomeView on the navigation stack holds the tabs; setting its CurrentPage
            // switches tabs without a tap.
            var home = host.Run(() => Application.Current.MainPage.Navigation.NavigationStack.OfType<HomeView>().Single());
            var page = host.Run(() => home.Children.OfType<TPage>().Single());
            host.Run(() => home.CurrentPage = page);
            host.WaitForIdle();
            return page;
        }

        string[] Labels() => host.Run(() => host.CurrentPage.Descendants().OfType<Label>().Select(l => l.Text).ToArray());

        string[] MenuTexts() => host.Run(() => Cells(host.Find<ListView>()).Select(v => ((SettingModel)v.BindingContext).Text).ToArray());

        static View[] Cells(ListView list)
        {
            // TemplatedItems gives the cells created for the list; each is a ViewCell whose View
            // carries the row's binding.
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            return Enumerable.Range(0, cells.Count).Select(i => ((ViewCell)cells[i]).View).ToArray();
        }

        /// <summary>A tap on the row: the tap gesture of the cell's grid, when its command can run.</summary>
        void Tap(View row)
        {
            host.Run(() =>
            {
                var tap = row.GestureRecognizers.OfType<TapGestureRecognizer>().Single();
                // The command runs only when CanExecute allows it, so a disabled row does nothing,
                // which the store-review test relies on.
                if (tap.Command.CanExecute(tap.CommandParameter))
                    tap.Command.Execute(tap.CommandParameter);
            });
            host.WaitForIdle();
        }

        /// <summary>
        /// A menu row is found by its translated text, which must match exactly one row.
        /// </summary>
        void TapMenu(string key) => Tap(host.Run(() => Cells(host.Find<ListView>()).Single(v => ((SettingModel)v.BindingContext).Text == T(key))));

        void TapCell(int index) => Tap(host.Run(() => Cells(host.Find<ListView>())[index]));

        PreferenceView OpenPreferences()
        {
            TapMenu("strConfiguration");
            return Assert.IsType<PreferenceView>(host.CurrentPage);
        }

        (string[] Items, TModel Selected) Picker<TModel>(Page page, int index) => host.Run(() =>
        {
            // Pickers are taken in page order: 0 is time zone, 1 is unit of measure.
            var picker = page.Descendants().OfType<Picker>().ElementAt(index);
            return (picker.Items.ToArray(), (TModel)picker.SelectedItem);
        });

        /// <summary>Save, then the success dialog's only button.</summary>
        void Save()
        {
            host.Run(() => host.Find<Button>(T("strSave")).Command.Execute(null));
            host.WaitForIdle();
            // Exactly one dialog must be open, the success message, and its only button dismisses
            // it.
            var dialog = host.Dialogs.Single();
            Assert.Equal(T("strSaveSuccessful"), dialog.Message);
            host.AnswerDialog(dialog.Buttons.Single());
        }

        void Close()
        {
            // The survey page's first button is its close action.
            host.Run(() => host.CurrentPage.Descendants().OfType<Button>().First().Command.Execute(null));
            host.WaitForIdle();
        }
    }
}
