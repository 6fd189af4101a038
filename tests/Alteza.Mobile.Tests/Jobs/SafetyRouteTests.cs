/*
 * Drives the safety-route screens against the test server: activation from a vehicle's detail or
 * from a notification intent, the destination search, the alert-minute rules, the emergency
 * contacts and deactivation. Results are checked in the server's Store, read through its services
 * and always locked while read or written. Routes a test creates are set to Deactivated in
 * finally, and stored notification and onboarding flags are cleared, so later tests start clean.
 * Popups are read from the Rg.Plugins PopupNavigation stack, and snackbars from Snackbar.Shown.
 * Most helpers act on host.CurrentPage, so their order follows the user's path through the pages.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Alteza.Mobile.Cross;
using Alteza.Mobile.Cross.Controls.ViewModels;
using Alteza.Mobile.Cross.Controls.Views;
using Alteza.Mobile.Cross.Helpers;
using Alteza.Mobile.Cross.Providers.Navigation;
using Alteza.Mobile.Cross.Providers.Notification;
using Alteza.Mobile.Cross.Providers.Translate;
using Alteza.Mobile.Cross.ViewModels;
using Alteza.Mobile.Cross.ViewModels.SafetyRoute;
using Alteza.Mobile.Cross.Views;
using Alteza.Mobile.Cross.Views.SafetyRoute;
using Alteza.Mobile.Model.SafetyRoute;
using Alteza.Mobile.Model.Traffic;
using Alteza.Mobile.Server;
using Google.Android.Material.Snackbar;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;
using Intent = Android.Content.Intent;
using Instrumentation = Android.App.Instrumentation;

namespace Alteza.Mobile.Tests.Jobs
{
    /// <summary>
    /// Safety routes (J43-J49): the activation from a vehicle's detail or a notification, its end,
    /// its status, and the emergency contacts it sends.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class SafetyRouteTests
    {
        /// <summary>
        /// The collection's shared fixture: the running app and its test server.
        /// </summary>
        readonly AppHost host;

        public SafetyRouteTests(AppHost host)
        {
            this.host = host;
        }

        [Fact]
        public void ActivatingARouteFromTheDetailSendsItAndShowsTheVehicleOnARoute()
        {
            try
            {
                OpenDetail("GHI789");
                // The unfocused badge is the one shown for a vehicle that can start a route, and
                // tapping it opens the short setup.
                Tap(Badge("btnUnFocusedModoSeguro"));
                var setup = Page<SafetyRouteShortConfigurationViewModel>();
                Assert.Equal("GHI789", host.Run(() => setup.Configuration.PhysicalId));
                // Activation stays disabled until a destination is chosen.
                Assert.False(host.Run(() => ActivateButton().IsEnabled));

                // The contact tip gives the country's national line.
                Tap(host.Run(() => host.CurrentPage.Descendants().OfType<Image>().Single(i => i.Source is FileImageSource f && f.File == "info_24dp")));
                Assert.IsType<SafetyRouteContactInfoView>(host.CurrentPage);
                Assert.Contains("+5716012345", Spans());
                // The first Grid with a gesture leads back to the setup page.
                Tap(host.Run(() => host.CurrentPage.Descendants().OfType<Grid>().First(g => g.GestureRecognizers.Count > 0)));
                Assert.IsType<SafetyRouteShortConfigurationView>(host.CurrentPage);

                // Every emergency contact comes checked; the user leaves one out.
                CheckContact("Carlos Ruiz");
                var place = SearchDestination("Aeropuerto");
                Assert.Equal(T("strSafetyRoute"), host.Run(() => host.CurrentPage.Descendants().OfType<Label>().First(l => l.Text == T("strSafetyRoute")).Text));
                // The chosen place's description becomes the route's arrival address.
                Assert.Equal(place, host.Run(() => Page<SafetyRouteShortConfigurationViewModel>().Configuration.ArrivalAddress));
                var activate = ActivateButton();
                Assert.True(host.Run(() => activate.IsEnabled));
                host.Run(() => activate.Command.Execute(null));
                host.WaitForIdle();

                Assert.IsType<VehicleDetailView>(host.CurrentPage);
                // The detail's view model must now mark the vehicle as on an active route.
                Assert.True(host.Run(() => Page<VehicleDetailViewModel>().SafetyRouteContext.VehicleSource.IsActiveSafetyRoute));
                Assert.Contains(Snackbar.Shown, s => s.Text == T("strSafeModeActivated"));
                // The detail shows the new route's estimated time in this format.
                Assert.Contains("0 h 33 min", Labels());
                // Single asserts exactly one route for the vehicle that is not deactivated.
                var sent = ActiveRoutes("GHI789").Single();
                Assert.Contains("Laura", sent.ToJsonString());
                // The unchecked contact is left out of the route sent to the server.
                Assert.DoesNotContain("Carlos", sent.ToJsonString());
            }
            finally
            {
                // Ends any route this test left active, even after a failed assertion.
                EndRoutes("GHI789");
            }
        }

        [Fact]
        public void ADestinationNoRoadReachesShowsTheNoRoutesPopup()
        {
            OpenDetail("GHI789");
            Tap(Badge("btnUnFocusedModoSeguro"));

            SearchDestination("Malpelo");

            var popup = Assert.IsType<SafetyRouteNoRoutesView>(TopPopup());
            // The popup's only button closes it and leaves the user on the search page to try
            // again.
            host.Run(() => popup.Descendants().OfType<Button>().Single().Command.Execute(null));
            host.WaitForIdle();
            Assert.Null(TopPopup());
            Assert.IsType<SafetyRouteSearchPlaceView>(host.CurrentPage);
            // No route reaches the server.
            Assert.Empty(ActiveRoutes("GHI789"));
        }

        [Fact]
        public void AlertMinutesOutside5To2880BlockTheActivation()
        {
            OpenDetail("GHI789");
            Tap(Badge("btnUnFocusedModoSeguro"));
            SearchDestination("Aeropuerto");
            var setup = Page<SafetyRouteShortConfigurationViewModel>();
            Assert.True(host.Run(() => setup.IsValid));
            // The LongStop rule is the one whose minutes are edited.
            var longStop = host.Run(() => setup.SafetyNotificationsSettings.First(n => n.Key == "LongStop"));

            // The limits are 5 and 2880: 4 is one under and 2881 is one over, and each has its own
            // message.
            foreach (var (minutes, message) in new[] { ("4", "strMinTimeToStopNotification"), ("2881", "strMaxTimeToStopNotification") })
            {
                // The same command runs before each edit and again after it, bracketing the rule's
                // edit.
                host.Run(() => setup.ViewNotificationSettingsCommand.Execute(null));
                MinutesEntry(longStop, minutes);
                Assert.False(host.Run(() => longStop.NotifyConfiguration.IsValid));
                Assert.Equal(T(message), host.Run(() => longStop.NotifyConfiguration.ValidationMsg));
                Assert.False(host.Run(() => setup.ValidNotifications));
                // With an invalid rule, this command only shows the validation snackbar.
                host.Run(() => setup.DisableNotificationCommand.Execute(null));
                // The snackbar text begins with a space before the translated message.
                Assert.Equal(" " + T("strNotifyActivationValidation"), Snackbar.Shown.Last().Text);
                host.Run(() => setup.ViewNotificationSettingsCommand.Execute(null));
                Assert.False(host.Run(() => ActivateButton().IsEnabled));
            }

            host.Run(() => setup.ViewNotificationSettingsCommand.Execute(null));
            // 2880 itself is accepted, so the upper limit is inclusive.
            MinutesEntry(longStop, "2880");
            Assert.True(host.Run(() => setup.ValidNotifications));
            host.Run(() => setup.ViewNotificationSettingsCommand.Execute(null));
            Assert.True(host.Run(() => ActivateButton().IsEnabled));
        }

        [Fact]
        public void ANotificationStartsTheActivationForItsVehicleOrAnotherFreeOne()
        {
            try
            {
                host.SignIn("demo", "Demo2024");
                // The notification names GHI789, so the setup starts with that vehicle.
                Notify("GHI789");
                var setup = Page<SafetyRouteConfigurationViewModel>();
                Assert.Equal("GHI789", host.Run(() => setup.Configuration.PhysicalId));

                host.Run(() => setup.SelectVehicleCommand.Execute(null));
                host.WaitForIdle();
                var list = Page<VehiclesListViewModel>();
                var listed = host.Run(() => list.VehiclesSource.Select(v => v.Event.ServiceCode).ToList());
                // The vehicle list offers DEF456 but leaves out ABC123.
                Assert.DoesNotContain("ABC123", listed);
                Assert.Contains("DEF456", listed);
                // Selecting stays disabled until a vehicle is checked.
                Assert.False(host.Run(() => list.CanSelect));
                host.Run(() => list.CheckedVehicleCommand.Execute(list.VehiclesSource.First(v => v.Event.ServiceCode == "DEF456")));
                var select = host.Find<Button>(T("strAccept"));
                host.Run(() => select.Command.Execute(null));
                host.WaitForIdle();
                Assert.IsType<SafetyRouteConfigurationView>(host.CurrentPage);
                // The chosen vehicle shows in the setup's Entry named "Vehicle".
                Assert.Equal("DEF456", host.Run(() => host.Find<Entry>("Vehicle").Text));

                var place = SearchDestination("Andino");
                var shortSetup = Page<SafetyRouteShortConfigurationViewModel>();
                Assert.Equal("DEF456", host.Run(() => shortSetup.Configuration.PhysicalId));
                Assert.Equal(place, host.Run(() => shortSetup.Configuration.ArrivalAddress));
                CheckContact("Carlos Ruiz");
                host.Run(() => ActivateButton().Command.Execute(null));
                host.WaitForIdle();

                var sent = ActiveRoutes("DEF456").Single().ToJsonString();
                Assert.Contains("Laura", sent);
                Assert.DoesNotContain("Carlos", sent);
            }
            finally
            {
                // The stored notification is cleared first, so the app's next start is not taken
                // for one the notification launched.
                ForgetNotification();
                EndRoutes("DEF456");
            }
        }

        [Fact]
        public void ANotificationForAVehicleThatIsOffSaysTheRouteIsUnavailable()
        {
            try
            {
                host.SignIn("demo", "Demo2024");
                Notify("DEF456");

                // For this vehicle the notification opens the unavailable message instead of the
                // setup.
                var popup = Assert.IsType<PopupMessageView>(TopPopup());
                Assert.Contains(T("strSafetyRouteUnavailableTitle"), host.Run(() => popup.Descendants().OfType<Label>().Select(l => l.Text).ToList()));
                host.Run(() => popup.Descendants().OfType<Button>().Single().Command.Execute(null));
                host.WaitForIdle();
                Assert.Null(TopPopup());
                // Closing the message leaves the user on the vehicles tab.
                Assert.IsType<VehicleView>(host.CurrentPage);
            }
            finally
            {
                ForgetNotification();
            }
        }

        [Fact]
        public void DeactivatingTheRouteEndsItOnTheServerAndTurnsTheShieldOff()
        {
            try
            {
                // The route is made active in the store before sign-in, so the detail loads with
                // it active.
                StartRoute("GHI789");
                OpenDetail("GHI789");
                // The activation context is kept so that its state can be checked after the popup
                // closes.
                var activation = host.Run(() => Page<VehicleDetailViewModel>().SafetyRouteContext);

                Tap(Badge("btnActiveModoSeguro"));
                var popup = Assert.IsType<SafetyRouteInUseView>(TopPopup());
                // The in-use popup's btnActivateSafetyRoute button ends the route.
                host.Run(() => popup.FindByName<Button>("btnActivateSafetyRoute").Command.Execute(null));
                host.WaitForIdle();

                Assert.Null(TopPopup());
                Assert.Empty(ActiveRoutes("GHI789"));
                Assert.False(host.Run(() => activation.VehicleSource.IsActiveSafetyRoute));
                // The detail then shows the badge for starting a route again.
                Assert.NotNull(Badge("btnUnFocusedModoSeguro"));
            }
            finally
            {
                EndRoutes("GHI789");
            }
        }

        [Fact]
        public void TheDetailShowsTheActiveRoutesArrivalTimeAndDistance()
        {
            try
            {
                // StartRoute copies the first stored route, so its values are shown: 0 h 25 min
                // and 11 km.
                StartRoute("GHI789");
                OpenDetail("GHI789");

                var labels = Labels();
                Assert.Contains("0 h 25 min", labels);
                Assert.Contains("11 km", Spans());
            }
            finally
            {
                EndRoutes("GHI789");
            }
        }

        [Fact]
        public void AVehicleWithNoSignalCannotStartARoute()
        {
            OpenDetail("JKL012");

            // This vehicle gets no start badge, only the disabled one.
            Assert.Null(Badge("btnUnFocusedModoSeguro"));
            Tap(Badge("btnDisableModoSeguro"));

            var popup = Assert.IsType<PopupMessageView>(TopPopup());
            var texts = host.Run(() => popup.Descendants().OfType<Label>().Select(l => l.Text).ToList());
            Assert.Contains(T("strSafetyRouteUnavailableTitle"), texts);
            // The message's %servicecode% placeholder is replaced with the vehicle's code.
            Assert.Contains(T("strSafetyRouteUnavailableMsg").Replace("%servicecode%", "JKL012"), texts);
            host.Run(() => popup.Descendants().OfType<Button>().Single().Command.Execute(null));
            host.WaitForIdle();
            Assert.Null(TopPopup());
        }

        [Fact]
        public void TheActivationTipShowsUntilTheUserOpensTheActivation()
        {
            try
            {
                OpenDetail("PQR345", "quito", "Quito2024");
                // The onboarding tip shows on the detail until the user opens the activation.
                Assert.True(host.Run(() => Page<VehicleDetailViewModel>().SafetyRouteContext.ShowOnboarding));

                Tap(Badge("btnUnFocusedModoSeguro"));
                Assert.IsType<SafetyRouteShortConfigurationView>(host.CurrentPage);
                // The product's beta version is announced while no destination is chosen.
                Assert.Equal(" " + T("strSafetyRouteBetaVersion"), Snackbar.Shown.Last().Text);

                // The detail opened again after the activation no longer offers the tip.
                OpenDetail("PQR345", "quito", "Quito2024");
                Assert.False(host.Run(() => Page<VehicleDetailViewModel>().SafetyRouteContext.ShowOnboarding));
            }
            finally
            {
                // Clears the user's onboarding marks from the store so later tests see the tip
                // again.
                ForgetOnboarding("quito");
            }
        }

        [Fact]
        public void EmergencyContactsComeFromTheServerAndANewContactIsSaved()
        {
            try
            {
                OpenDetail("GHI789");
                Assert.Contains("Laura Gómez", Labels());
                // A ten-digit mobile number is saved whole, and the saved contact is listed.
                Tap(host.Run(() => (View)host.CurrentPage.Descendants().OfType<Image>().Single(i => i.AutomationId == "ImgAddNewCotact" && Shown(i))));
                Type(host.Find<Entry>("TxtName"), "Ana Torres");
                // Each field is typed and then left, in that order, as a user would do.
                Leave(host.Find<Entry>("TxtName"));
                Type(host.Find<Entry>("TxtPhone"), "3151234567");
                Leave(host.Find<Entry>("TxtPhone"));
                // The first save fails on the server; saving again prefixes the number once.
                JsonNode saved;
                // The contacts array is taken out under the lock and put back after the failing
                // save, so the retry finds the data whole.
                lock (Store)
                {
                    saved = Store.Data["contacts"];
                    Store.Data["contacts"] = null;
                }
                host.Run(() => host.Find<Button>(T("strSave")).Command.Execute(null));
                host.WaitForIdle();
                lock (Store)
                    Store.Data["contacts"] = saved;
                host.Run(() => host.Find<Button>(T("strSave")).Command.Execute(null));
                host.WaitForIdle();
                lock (Store)
                    Assert.Equal("+57 3151234567", Store.Str(Store.Items("contacts").Single(c => Store.Str(c, "ContactName") == "Ana Torres"), "Phone"));

                OpenDetail("GHI789");
                Tap(Badge("btnUnFocusedModoSeguro"));
                var contacts = host.Run(() => host.CurrentPage.Descendants().OfType<UserContactListView>().Single().BindingContext as UserContactListViewModel);
                // Only mobile numbers are kept: Carlos Ruiz's first number is a landline.
                Assert.Equal(new[] { "Laura Gómez +573101234567", "Carlos Ruiz +573209876543", "Ana Torres +573151234567" },
                    host.Run(() => contacts.UserContactsSource.Select(c => c.Name + " " + c.Phone).ToArray()));

                // A user with no contact adds one from the vehicle's detail, edits it there, and can
                // then start a route.
                OpenDetail("PQR345", "quito", "Quito2024");
                // With no contact, the detail shows the message and an add link, whose parent
                // carries the tap.
                Assert.Contains(T("strSafetyRouteContactMsg"), Labels());
                Tap((View)host.Find<Label>(T("strAddContact")).Parent);
                Assert.IsType<UserContactView>(host.CurrentPage);
                var save = host.Find<Button>(T("strSave"));
                Type(host.Find<Entry>("TxtName"), "Ana Díaz");
                Leave(host.Find<Entry>("TxtName"));
                // A name alone does not enable saving; a phone is needed too.
                Assert.False(host.Run(() => save.IsEnabled));
                Type(host.Find<Entry>("TxtPhone"), "991234567");
                Leave(host.Find<Entry>("TxtPhone"));
                Assert.True(host.Run(() => save.IsEnabled));
                // The label showing the current prefix opens the country popup.
                Tap((View)host.Find<Label>("+57").Parent);
                var countries = Assert.IsType<ChooseCountryPopup>(TopPopup());
                Type(host.Run(() => countries.Descendants().OfType<SearchBar>().Single()), "Ecuador");
                // The first row after filtering picks the country and closes the popup.
                host.Run(() => countries.Descendants().OfType<ListView>().Single().NotifyRowTapped(0, null));
                host.WaitForIdle();
                Assert.Null(TopPopup());
                // The first label starting with "+" is the prefix shown beside the phone.
                Assert.Equal("+593", host.Run(() => host.CurrentPage.Descendants().OfType<Label>().Select(l => l.Text).First(t => t != null && t.StartsWith("+"))));
                host.Run(() => save.Command.Execute(null));
                host.WaitForIdle();
                Assert.IsType<VehicleDetailView>(host.CurrentPage);

                OpenDetail("PQR345", "quito", "Quito2024");
                Assert.Contains("Ana Díaz", Labels());
                Tap(host.Run(() => (View)host.CurrentPage.Descendants().OfType<Image>().Single(i => i.AutomationId == "ImgEditContact").Parent));
                Assert.IsType<UserContactView>(host.CurrentPage);
                // The edit page shows the stored number without its prefix.
                Assert.Equal("991234567", host.Run(() => host.Find<Entry>("TxtPhone").Text));
                Type(host.Find<Entry>("TxtName"), "Ana María Díaz");
                Leave(host.Find<Entry>("TxtName"));
                host.Run(() => host.Find<Button>(T("strSave")).Command.Execute(null));
                host.WaitForIdle();
                Assert.IsType<VehicleDetailView>(host.CurrentPage);

                Tap(Badge("btnUnFocusedModoSeguro"));
                SearchDestination("Mitad del Mundo");
                host.Run(() => ActivateButton().Command.Execute(null));
                host.WaitForIdle();
                // The route sends only the edited contact, with its phone joined to the prefix and
                // no space between them.
                var sent = ActiveRoutes("PQR345").Single()["EmergencyContacts"].AsArray().Single();
                Assert.Equal(("Ana María Díaz", "+593991234567"), (Store.Str(sent, "Name"), Store.Str(sent, "Telephone")));
                lock (Store)
                    Assert.Equal("+593 991234567", Store.Str(Store.Items("contacts").Single(c => Store.Num(c, "CustomerId") == 2001), "Phone"));
            }
            finally
            {
                EndRoutes("PQR345");
                ForgetOnboarding("quito");
                lock (Store)
                {
                    // The list is copied first because the loop removes from the array it reads.
                    foreach (var contact in Store.Items("contacts").Where(c => Store.Num(c, "CustomerId") == 2001 || Store.Str(c, "ContactName") == "Ana Torres").ToList())
                        Store.Data["contacts"].AsArray().Remove(contact);
                }
            }
        }

        [Fact]
        public void BothAnswersToTheInterestSurveyCloseItWithThanks()
        {
            host.SignIn("demo", "Demo2024");
            // The vehicles page's view model is current after sign-in.
            var vehicles = Page<VehicleViewModel>();

            foreach (var answer in new[] { "InterestedUser", "NotInterestedUser" })
            {
                // Each round opens the interest survey popup again.
                host.Run(() => vehicles.ActiveSaveModeCommand.Execute(null));
                host.WaitForIdle();
                var popup = Assert.IsType<SafetyRouteValidationPopupView>(TopPopup());
                var vm = host.Run(() => (SafetyRouteValidationViewModel)popup.BindingContext);
                host.Run(() => (answer == "InterestedUser" ? vm.InterestedCommand : vm.NotInterestedCommand).Execute(null));
                host.WaitForIdle();

                Assert.Null(TopPopup());
                Assert.Equal(T("strThanksMsg"), host.Dialogs.Last().Message);
                // An analytics event whose name contains the answer must be recorded.
                Assert.Contains(Microsoft.AppCenter.Analytics.Analytics.Events, e => e.Name.Contains(answer));
                // The thanks dialog is dismissed with its first button before the next round.
                host.AnswerDialog(host.Dialogs.Last().Buttons.First());
            }
        }

        /// <summary>Nothing in the app opens the contacts step (J49); the test hands it the route
        /// that the destination search gave, and the user goes on from there.</summary>
        [Fact]
        public void TheContactsAndDriverStepsActivateTheRoute()
        {
            try
            {
                OpenDetail("GHI789");
                Tap(Badge("btnUnFocusedModoSeguro"));
                SearchDestination("Aeropuerto");
                var route = host.Run(() => Page<SafetyRouteShortConfigurationViewModel>().Configuration);
                // The setup's route configuration is handed to the contacts step through the app's
                // navigation service.
                host.Run(() => Startup.Resolve<INavigationService>().NavigateTo<SafetyRouteContactsViewModel>(route));
                host.WaitForIdle();

                Assert.IsType<SafetyRouteContactsView>(host.CurrentPage);
                var next = host.Run(() => host.CurrentPage.Descendants().OfType<Button>().Single(b => b.AutomationId == "btnSaveContact"));
                // The step's btnSaveContact button is enabled and leads on to the driver step.
                Assert.True(host.Run(() => next.IsEnabled));
                host.Run(() => next.Command.Execute(null));
                host.WaitForIdle();

                Assert.IsType<SafetyRouteJourneyConfigView>(host.CurrentPage);
                Type(host.Find<Entry>(T("strSafetyRouteNamesAndSurnames")), "Pedro Pérez");
                Type(host.Find<Entry>(T("strSafetyRouteCellPhoneNumber")), "3151112233");
                Type(host.Find<Entry>(T("strSafetyRouteId")), "79123456");
                // The driver step starts with country code 57 selected.
                Assert.Equal(57, host.Run(() => Page<SafetyRouteJourneyConfigViewModel>().SelectedCountry.CountryCode));
                var confirm = host.Find<Button>(T("strSafetyRouteConfirmActive"));
                host.Run(() => confirm.Command.Execute(null));
                host.WaitForIdle();

                Assert.IsType<SafetyRouteConfigResultView>(TopPopup());
                // The result popup is closed, and the user lands on the vehicle's detail.
                ClosePopups();
                Assert.IsType<VehicleDetailView>(host.CurrentPage);
                var sent = ActiveRoutes("GHI789").Single().ToJsonString();
                // The driver's name, phone and id all reach the route on the server.
                Assert.Contains("Pedro P", sent);
                Assert.Contains("3151112233", sent);
                Assert.Contains("79123456", sent);
            }
            finally
            {
                EndRoutes("GHI789");
            }
        }

        [Fact]
        public void TheSafeWordNeedsFourLetters()
        {
            OpenDetail("GHI789");
            // The route is built directly for GHI789, with a duration value of 1500.
            var route = host.Run(() => new SafetyRouteModel("GHI789") { Duration = new AttributeModel { Value = 1500 } });
            host.Run(() => Startup.Resolve<INavigationService>().NavigateTo<SafetyRouteSafeWordViewModel>(route));
            host.WaitForIdle();
            var safeWord = Page<SafetyRouteSafeWordViewModel>();

            // Three letters raise the error and the page stays.
            host.Run(() => route.SafeWord = "abc");
            host.Run(() => safeWord.GoToBackSafetyRouteJournyCommand.Execute(null));
            host.WaitForIdle();
            Assert.True(host.Run(() => safeWord.ErrorText));
            Assert.IsType<SafetyRouteSafeWordView>(host.CurrentPage);

            // Four letters are accepted and lead on to the journey setup.
            host.Run(() => route.SafeWord = "abcd");
            host.Run(() => safeWord.GoToBackSafetyRouteJournyCommand.Execute(null));
            host.WaitForIdle();
            Assert.IsType<SafetyRouteJourneyConfigView>(host.CurrentPage);
        }

        // Helpers

        Store Store => (Store)host.Server.Services.GetService(typeof(Store));

        /// <summary>
        /// Texts are looked up through the app's translation service, so the assertions follow the
        /// active language.
        /// </summary>
        string T(string key) => host.Run(() => Startup.Resolve<ITranslateService>().Get(key));

        /// <summary>
        /// The cast throws if the current page is bound to another type, which also checks the page
        /// that is current.
        /// </summary>
        T Page<T>() => host.Run(() => (T)host.CurrentPage.BindingContext);

        /// <summary>
        /// The topmost popup, or null when none is open.
        /// </summary>
        PopupPage TopPopup() => host.Run(() => PopupNavigation.Instance.PopupStack.LastOrDefault());

        /// <summary>
        /// Pops popups one at a time until the stack is empty.
        /// </summary>
        void ClosePopups() => host.Run(async () =>
        {
            while (PopupNavigation.Instance.PopupStack.Count > 0)
                await PopupNavigation.Instance.PopAsync();
        });

        /// <summary>
        /// Only labels that are shown, with every ancestor visible, are counted.
        /// </summary>
        System.Collections.Generic.List<string> Labels() =>
            host.Run(() => host.CurrentPage.Descendants().OfType<Label>().Where(Shown).Select(l => l.Text).ToList());

        /// <summary>The texts of the formatted labels' spans on the current page.</summary>
        System.Collections.Generic.List<string> Spans() =>
            host.Run(() => host.CurrentPage.Descendants().OfType<Label>().Where(l => l.FormattedText != null).SelectMany(l => l.FormattedText.Spans).Select(s => s.Text).ToList());

        /// <summary>
        /// An element counts as shown only if it and every ancestor have IsVisible set.
        /// </summary>
        static bool Shown(Element element)
        {
            for (var e = element; e != null; e = e.Parent)
                if (e is VisualElement v && !v.IsVisible)
                    return false;
            return true;
        }

        /// <summary>Signed in, a user taps the vehicle's row in the list.</summary>
        void OpenDetail(string serviceCode, string user = "demo", string password = "Demo2024")
        {
            // The fixture's sign-in and vehicle tap run first, and the detail page must then be
            // current.
            host.SignIn(user, password);
            host.TapVehicle(serviceCode);
            Assert.IsType<VehicleDetailView>(host.CurrentPage);
        }

        /// <summary>The activation control's badge that the user sees, if any.</summary>
        CustomBadge Badge(string automationId) => host.Run(() =>
            host.CurrentPage.Descendants().OfType<SafetyRouteActivationView>().Single().Descendants().OfType<CustomBadge>()
                .FirstOrDefault(b => b.AutomationId == automationId && Shown(b)));

        /// <summary>
        /// A CustomBadge runs its own Command; any other view runs its first tap gesture with that
        /// gesture's parameter.
        /// </summary>
        void Tap(View view)
        {
            host.Run(() =>
            {
                if (view is CustomBadge badge)
                    badge.Command.Execute(null);
                else
                {
                    var tap = view.GestureRecognizers.OfType<TapGestureRecognizer>().First();
                    tap.Command.Execute(tap.CommandParameter);
                }
            });
            host.WaitForIdle();
        }

        /// <summary>Types the text one letter at a time, as a keyboard does.</summary>
        void Type(InputView entry, string text)
        {
            // Each prefix is set in turn, so "abc" sets "a", then "ab", then "abc", and the page
            // sees every keystroke.
            for (var i = 1; i <= text.Length; i++)
                host.Run(() => entry.Text = text.Substring(0, i));
            host.WaitForIdle();
        }

        /// <summary>The user leaves the field: its renderer reports the focus gained and lost.</summary>
        void Leave(VisualElement entry) => host.ReportFocus(entry, true, false);

        /// <summary>
        /// The activation button is found by its translated label.
        /// </summary>
        Button ActivateButton() => host.Find<Button>(T("strSafetyRouteConfirmActive"));

        void CheckContact(string name)
        {
            // The contact list's view model is the binding context of the single
            // UserContactListView on the page.
            var contacts = host.Run(() => (UserContactListViewModel)host.CurrentPage.Descendants().OfType<UserContactListView>().Single().BindingContext);
            host.Run(() => contacts.CheckedContactCommand.Execute(contacts.UserContactsSource.Single(c => c.Name == name)));
            host.WaitForIdle();
        }

        /// <summary>On the route setup, the user taps the destination, types the text and picks the
        /// first place found; the chosen place's description is returned.</summary>
        string SearchDestination(string text)
        {
            // The search bar's parent carries the gesture that opens the place search page.
            Tap(host.Run(() => (View)host.CurrentPage.Descendants().OfType<SearchBar>().Single().Parent));
            Assert.IsType<SafetyRouteSearchPlaceView>(host.CurrentPage);
            Type(host.Find<SearchBar>("SearchText"), text);
            var places = host.Find<ListView>();
            // The first place is read before its row is tapped, so the returned description is the
            // one picked.
            var place = host.Run(() => places.ItemsSource.Cast<GooglePlacesModel>().First().Description);
            host.Run(() => places.NotifyRowTapped(0, null));
            host.WaitForIdle();
            return place;
        }

        void MinutesEntry(SafeyRouteNotificationsModel rule, string minutes)
        {
            // The entry lies in the lstNotifications cell whose view is bound to the given rule.
            var list = host.Find<ListView>("lstNotifications");
            var entry = host.Run(() => list.TemplatedItems.Select(c => ((ViewCell)c).View).First(v => v.BindingContext == rule)
                .Descendants().OfType<Entry>().Single());
            host.Run(() => entry.Text = minutes);
            host.WaitForIdle();
        }

        /// <summary>The user taps a "safety route activation" notification about the vehicle.</summary>
        void Notify(string serviceCode)
        {
            // The intent's extras name the action and the vehicle's service code.
            Instrumentation.CallActivityOnNewIntent(host.Activity, new Intent().PutExtra("action", "safetyrouteactivation").PutExtra("id", serviceCode));
            host.WaitForIdle();
        }

        /// <summary>The tapped notification stays in memory for the app's next start only in the
        /// process it was tapped in; a later test starts as a new process would.</summary>
        void ForgetNotification() => host.Run(() => CrossNotification.Notification = null);

        JsonObject[] ActiveRoutes(string serviceCode)
        {
            // A route counts as active for any status but Deactivated; Monitor locks are
            // reentrant, so EndRoutes can call this while it already holds the lock.
            lock (Store)
                return Store.Items("safetyRoutes").Where(r => Store.Str(r, "ServiceCode") == serviceCode && Store.Str(r, "Status") != "Deactivated").ToArray();
        }

        /// <summary>The vehicle's trip of data.json, made active again on the server.</summary>
        void StartRoute(string serviceCode)
        {
            lock (Store)
            {
                // Clones the first stored route, then gives the clone the next id, the vehicle's
                // code and the Active status.
                var route = Store.Items("safetyRoutes").First().DeepClone().AsObject();
                route["Id"] = Store.NextId++;
                route["ServiceCode"] = serviceCode;
                route["Status"] = "Active";
                Store.Data["safetyRoutes"].AsArray().Add(route);
            }
        }

        void ForgetOnboarding(string user)
        {
            lock (Store)
            {
                // Onboarding keys begin with the user and "|"; they are copied to a list first
                // because the loop removes them.
                foreach (var key in Store.Onboarding.Keys.Where(k => k.StartsWith(user + "|")).ToList())
                    Store.Onboarding.Remove(key);
            }
        }

        void EndRoutes(string serviceCode)
        {
            lock (Store)
            {
                // Ends the routes by setting their status, so they stay in the store but are no
                // longer seen as active.
                foreach (var route in ActiveRoutes(serviceCode))
                    route["Status"] = "Deactivated";
            }
        }
    }
}
