/*
 * Drives the Android app end to end through the shared AppHost to check start-up, session upkeep,
 * onboarding, sign-in, password reveal, the help links and sign-out. Each test changes the fake
 * server's Store through ChangeServer and acts on the app by relaunching the activity, tapping
 * gesture recognizers or executing button commands on the UI thread via host.Run. It then waits
 * for idle and asserts on pages, dialogs, toasts and SharedData. Server changes are undone in
 * finally blocks because every test in the collection shares one host, so a leftover change would
 * leak into later tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Alteza.Mobile.Cross;
using Alteza.Mobile.Cross.Providers.Translate;
using Alteza.Mobile.Cross.Services.Alarm;
using Alteza.Mobile.Cross.ViewModels;
using Alteza.Mobile.Cross.ViewModels.Base;
using Alteza.Mobile.Cross.Views;
using Alteza.Mobile.Droid;
using Alteza.Mobile.Droid.Controls;
using Alteza.Mobile.Model.Setting;
using Alteza.Mobile.Server;
using Android.App;
using Android.Content;
using Android.Text.Method;
using Android.Widget;
using Google.Android.Material.TextField;
using Microsoft.Extensions.DependencyInjection;
using Plugin.AzurePushNotification;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using Application = Xamarin.Forms.Application;
using Platform = Xamarin.Forms.Platform.Android.Platform;

namespace Alteza.Mobile.Tests.Jobs
{
    /// <summary>
    /// J01 start, J02 session upkeep, J03 onboarding, J05 sign in, J06 show password, J07/J08 the
    /// login page's help links, J41 sign out.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class SessionTests
    {
        /// <summary>
        /// The fixture shared by the AppCollection collection; all UI access goes through its Run
        /// so it happens on the UI thread.
        /// </summary>
        readonly AppHost host;

        public SessionTests(AppHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// Resolved from the server's service provider on each access; ChangeServer locks the
        /// object this returns.
        /// </summary>
        Store Store => host.Server.Services.GetRequiredService<Store>();

        /// <summary>
        /// The page under test: the root of the main NavigationPage when there is one, otherwise
        /// the main page itself.
        /// </summary>
        Page Root => host.Run(() => Application.Current.MainPage is NavigationPage navigation ? navigation.RootPage : Application.Current.MainPage);

        /// <summary>
        /// Type names of the home tabs in display order; the cast throws InvalidCastException when
        /// the root is not a HomeView.
        /// </summary>
        string[] Tabs => host.Run(() => ((HomeView)Root).Children.Select(c => c.GetType().Name).ToArray());

        /// <summary>
        /// Looks up translated text so that assertions follow the app's current language instead of
        /// fixed strings.
        /// </summary>
        string Text(string key) => host.Run(() => Startup.Resolve<ITranslateService>().Get(key));

        void ChangeServer(Action<Store> change)
        {
            // Holds the Store's monitor lock around the change, so server code that locks the same
            // object never sees a half-applied edit.
            lock (Store)
                change(Store);
        }

        /// <summary>The launcher starts the app again (a new activity and App), as after it was
        /// closed; without waiting, the test answers what the start asks.</summary>
        Activity Relaunch(Intent intent = null, bool wait = true)
        {
            // A fresh MainActivity created with the given intent; OnCreate gets no saved state, as
            // at a cold start.
            var activity = Instrumentation.NewActivity<MainActivity>(intent);
            Instrumentation.CallActivityOnCreate(activity, null);
            // Skipping the wait lets the caller catch a dialog that the start raises and waits on.
            if (wait)
                host.WaitForIdle();
            return activity;
        }

        void Tap(View view)
        {
            // Single throws unless the view has exactly one tap recognizer.
            var tap = host.Run(() => view.GestureRecognizers.OfType<TapGestureRecognizer>().Single());
            host.Run(() => tap.Command.Execute(tap.CommandParameter));
            // Waiting for idle lets the caller's assertions see what the command caused.
            host.WaitForIdle();
        }

        /// <summary>The "Need help? Contact us" footer of the login and onboarding pages.</summary>
        void TapContactUs()
        {
            var label = host.Find<Label>(Text("strContactUsLower"));
            // The tap recognizer sits on the label's grandparent, so the tap goes to that view and
            // not to the label itself.
            Tap(host.Run(() => (View)label.Parent.Parent));
        }

        /// <summary>The one URI that the action opened in the list (Browser's or Launcher's).</summary>
        static string Opens(List<string> opened, Action action)
        {
            // Counting before the action isolates its entries: with 3 URIs before and 4 after,
            // Skip(3) leaves the one new URI, and zero or two new entries fail Assert.Single.
            var before = opened.Count;
            action();
            return Assert.Single(opened.Skip(before));
        }

        void StoredTokenIssuedHoursAgo()
        {
            host.Run(async () =>
            {
                // Backdating the issue time by two hours and saving it makes the next start find
                // the stored token expired, which the start tests rely on.
                SharedData.User.Security.DateIn = DateTime.UtcNow.AddHours(-2);
                await SharedData.SaveProperties();
            });
        }

        [Fact]
        public void StartOffersTheUpdateWhenTheServerHasANewerVersion()
        {
            host.StartSignedOut();
            // The server advertises one build above the installed one, for example "58" when
            // BuildString is "57"; int.Parse throws if the build string is not a whole number.
            ChangeServer(s => s.Data["appVersion"]["Android"] = (int.Parse(AppInfo.BuildString) + 1).ToString());
            try
            {
                Relaunch(wait: false);
                // The update prompt arrives asynchronously, so the test polls until a dialog is
                // queued before reading it.
                host.WaitUntil(() => host.Dialogs.Count > 0);
                Assert.Equal(Text("strNewVersionAvailable"), host.Dialogs.Last().Message);
                // Answering with the update button must record exactly one browser URI and still
                // leave the login page showing.
                Assert.Equal("https://play.google.com/store/apps/details?id=com.example.trackerapp&hl=es", Opens(Browser.Opened, () => host.AnswerDialog(Text("strUpdate"))));
                Assert.IsType<LoginView>(host.CurrentPage);
            }
            finally
            {
                // Resets the advertised version to empty for the tests that run after this one.
                ChangeServer(s => s.Data["appVersion"]["Android"] = string.Empty);
            }
        }

        [Fact]
        public void StartOpensHomeForAStoredUserAndLoginOnceItsTokenExpiredOffline()
        {
            host.SignIn("demo", "Demo2024");

            Relaunch();
            // A stored user skips login: relaunching goes straight to the home tabs.
            Assert.IsType<HomeView>(Root);

            StoredTokenIssuedHoursAgo();
            // With the token expired and no network, the start cannot refresh it, so it falls back
            // to login and shows the offline toast.
            host.Run(() => Connectivity.NetworkAccess = NetworkAccess.None);
            try
            {
                Relaunch();
                Assert.IsType<LoginView>(host.CurrentPage);
                Assert.Equal(Text("strOffline"), Toast.Shown.Last().Text);
            }
            finally
            {
                // Restores connectivity even when an assertion fails, since later tests need the
                // network.
                host.Run(() => Connectivity.NetworkAccess = NetworkAccess.Internet);
            }
        }

        [Fact]
        public void StartRefreshesAnExpiredTokenAndSignsOutAUserTheServerNoLongerKnows()
        {
            host.SignIn("demo", "Demo2024");
            // Kept so the test can check that the start issued a different token.
            var token = host.Run(() => SharedData.User.Security.TokenJwt);
            StoredTokenIssuedHoursAgo();

            Relaunch();
            Assert.IsType<HomeView>(Root);
            Assert.NotEqual(token, host.Run(() => SharedData.User.Security.TokenJwt));
            Assert.False(host.Run(() => SharedData.User.Security.IsTokenExpired));

            // Renaming the user on the server makes the refresh fail for "demo"; the app then
            // shows a dialog ending with the security text, returns to login and clears
            // SharedData.User.
            ChangeServer(s => s.User("demo")["userName"] = "demo-retired");
            try
            {
                Relaunch();
                Assert.EndsWith(Text("strSecurity"), host.Dialogs.Last().Message);
                Assert.IsType<LoginView>(host.CurrentPage);
                Assert.Null(host.Run(() => SharedData.User));
            }
            finally
            {
                // Looks the user up by the new name, because the rename changed the name that User
                // finds it by.
                ChangeServer(s => s.User("demo-retired")["userName"] = "demo");
            }
        }

        [Fact]
        public void ResumeReloadsTheMenuAndTellsOfChangedRoles()
        {
            host.SignIn("demo", "Demo2024");
            Assert.Contains(nameof(InvoiceResumeView), Tabs);
            ChangeServer(s =>
            {
                // Drops one role and disables the Payments entry of menu group "1", so both the
                // roles and the tabs differ from the signed-in state.
                s.User("demo")["roles"] = new JsonArray("admin", "accesoalarmas");
                s.Data["menus"]["1"].AsArray().Single(m => (string)m["Key"] == "Payments")["Enable"] = false;
            });
            try
            {
                // Pausing and then resuming the activity mimics a return to the app, which reloads
                // the menu and the roles.
                Instrumentation.CallActivityOnPause(host.Activity);
                Instrumentation.CallActivityOnResume(host.Activity);
                host.WaitForIdle();

                Assert.Equal(Text("strDialogRolesMsg"), host.Dialogs.Last().Message);
                Assert.DoesNotContain(nameof(InvoiceResumeView), Tabs);
                // The roles must equal the server's new list in the same order.
                Assert.Equal(new[] { "admin", "accesoalarmas" }, host.Run(() => SharedData.User.Security.Roles));
            }
            finally
            {
                ChangeServer(s =>
                {
                    // Restores the three original roles and re-enables Payments for later tests.
                    s.User("demo")["roles"] = new JsonArray("admin", "accesoalarmas", "operadorComandos");
                    s.Data["menus"]["1"].AsArray().Single(m => (string)m["Key"] == "Payments")["Enable"] = true;
                });
            }
        }

        [Fact]
        public void SignInOpensHomeWithTheTabsTheMenuGrantsAndRegistersTheDevice()
        {
            host.SignIn("quito", "Quito2024");

            // The exact tabs, in order, that quito's menu grants.
            Assert.Equal(new[] { nameof(VehicleView), nameof(MapLocationView), nameof(AlarmView), nameof(SettingView) }, Tabs);
            // The server keys sessions by device id; the entry must name the user who signed in.
            Assert.Equal("quito", (string)Store.Sessions[Plugin.DeviceInfo.CrossDeviceInfo.Current.Id]["UserName"]);
            // The push tag is the user name, an underscore and the two-letter language code.
            Assert.Equal(new[] { "quito_" + host.Run(() => Startup.Resolve<ITranslateService>().TwoLetterISOLanguageName) }, CrossAzurePushNotification.Current.Tags);
            Assert.True(host.Run(() => SharedData.SafetyRouteAccess.UserAccess));

            // A password with characters that a form body escapes.
            ChangeServer(s => s.User("quito")["password"] = "Quito&2024+%");
            try
            {
                // Signing in with that password proves the escaping round-trips; the finally
                // restores the old password.
                host.SignIn("quito", "Quito&2024+%");
                Assert.IsType<HomeView>(Root);
                Assert.True(host.Run(() => SharedData.SafetyRouteAccess.UserAccess));
            }
            finally
            {
                ChangeServer(s => s.User("quito")["password"] = "Quito2024");
            }
        }

        [Fact]
        public void WrongPasswordOrEmptyFieldsKeepTheUserOnLogin()
        {
            host.SignIn("demo", "Demo2025");
            Assert.IsType<LoginView>(host.CurrentPage);
            Assert.Equal(Text("strLoginIncorrect"), host.Dialogs.Last().Message);

            // An empty field gets its own message, separate from a wrong password.
            host.SignIn("demo", "");
            Assert.IsType<LoginView>(host.CurrentPage);
            Assert.Equal(Text("strLoginFields"), host.Dialogs.Last().Message);
        }

        /// <summary>The eye beside the password (the page shows it on iOS) and Android's own toggle,
        /// the end icon of the password's Material field.</summary>
        [Fact]
        public void ShowPasswordRevealsAndHidesThePassword()
        {
            host.StartSignedOut();
            var password = host.Find<Entry>("TxtPassword");
            Assert.True(host.Run(() => password.IsPassword));

            // Each tap on this grid flips IsPassword.
            Tap(host.Find<Grid>("gridiOS"));
            Assert.False(host.Run(() => password.IsPassword));

            Tap(host.Find<Grid>("gridiOS"));
            Assert.True(host.Run(() => password.IsPassword));

            // The native TextInputLayout inside the renderer of the password Entry; its end icon
            // is looked up by Material's resource name.
            var field = host.Run(() => ((ExtendedEntryRenderer)Platform.GetRenderer(password)).FindViewById<TextInputLayout>(Resource.Id.Tint_Password_TextInputLayout));
            var eye = field.FindViewById(field.Resources.GetIdentifier("text_input_end_icon", "id", null));
            // Text typed into the native field must flow back to Entry.Text.
            host.Run(() => field.EditText.Text = "Demo2024");
            Assert.Equal("Demo2024", host.Run(() => password.Text));
            Assert.IsType<PasswordTransformationMethod>(field.EditText.TransformationMethod);
            // Clicking the end icon alternates the transformation method between none (visible)
            // and PasswordTransformationMethod (hidden).
            host.Run(() => eye.PerformClick());
            Assert.Null(field.EditText.TransformationMethod);
            host.Run(() => eye.PerformClick());
            Assert.IsType<PasswordTransformationMethod>(field.EditText.TransformationMethod);
        }

        [Fact]
        public void ForgotPasswordOpensTheChatAndContactUsTheSupportMail()
        {
            host.StartSignedOut();

            var forgot = host.Find<Button>(Text("strForgotPassword"));
            Assert.Equal("https://api.whatsapp.com/send?phone=573001234568&text=Recuperar contraseña", Opens(Browser.Opened, () =>
            {
                // The wait sits inside the action so the URI is recorded before Opens counts the
                // new entries.
                host.Run(() => forgot.Command.Execute(null));
                host.WaitForIdle();
            }));

            // Contact us goes through the Launcher list, not the Browser list.
            Assert.StartsWith("mailto:soporte@example.com?", Opens(Launcher.Opened, TapContactUs));
        }

        [Fact]
        public void SignOutFromAccountReturnsToLoginAndClearsTheSession()
        {
            host.SignIn("demo", "Demo2024");
            var home = (HomeView)Root;
            var account = host.Run(() => home.Children.OfType<SettingView>().Single());
            // Switching to the account tab makes its list build its cells, so the row can be
            // found.
            host.Run(() => home.CurrentPage = account);
            host.WaitForIdle();
            var menu = host.Run(() => account.Descendants().OfType<ListView>().Single());
            // The row whose setting Id is 5 is the one this test uses to sign out.
            var signOut = host.Run(() => ((ViewCell)menu.TemplatedItems.Single(c => ((SettingModel)c.BindingContext).Id == 5)).View);
            // Opening a tab connects the alarm hub.
            Assert.True(host.Run(() => Startup.Resolve<IRealTimeAlarmService>().IsConnected));

            Tap(signOut);

            // Sign-out must clear the saved properties, the user, the server session, the push
            // tags and the alarm hub.
            Assert.IsType<LoginView>(Root);
            Assert.Empty(host.Run(() => Application.Current.Properties));
            Assert.Null(host.Run(() => SharedData.User));
            Assert.Empty(Store.Sessions);
            Assert.Empty(CrossAzurePushNotification.Current.Tags);
            Assert.False(host.Run(() => Startup.Resolve<IRealTimeAlarmService>().IsConnected));

            var name = host.Find<Entry>("TxtLogin");
            var password = host.Find<Entry>("TxtPassword");
            var login = host.Find<Button>(Text("strLogin"));
            // Signing in again through the page's own fields shows the login page still works
            // after sign-out.
            host.Run(() =>
            {
                name.Text = "demo";
                password.Text = "Demo2024";
                login.Command.Execute(null);
            });
            host.WaitForIdle();
            Assert.IsType<HomeView>(Root);
        }

        [Fact]
        public void OnboardingShowsUnderAnAlarmThatOpenedTheAppAndLeadsToLogin()
        {
            host.SignIn("demo", "Demo2024");
            // An alarm no other test opens: a second tap on the alarm opened last leads nowhere.
            var tap = new Intent().PutExtra("action", "alarmsplatform").PutExtra("idAlarm", "0c3e8f4a-9d2b-4e61-8a7f-5b1c2d3e4f01");
            var activity = Relaunch(tap);
            // The alarm intent opens the alarm detail directly, on top of whatever page the start
            // shows.
            Assert.IsType<AlarmDetailView>(host.CurrentPage);

            Instrumentation.SendBack(activity);
            host.WaitForIdle();
            // Going back from the detail lands on onboarding, which has four slides.
            var start = Assert.IsType<StartView>(host.CurrentPage);
            var onboarding = (StartViewModel)host.Run(() => start.BindingContext);
            Assert.Equal(4, host.Run(() => onboarding.OnBoardings.Count));
            Assert.NotNull(host.Find<Label>(Text("strBoarding1Title")));

            Assert.StartsWith("mailto:soporte@example.com?", Opens(Launcher.Opened, TapContactUs));

            var login = host.Find<Button>(Text("strLogin"));
            host.Run(() => login.Command.Execute(null));
            host.WaitForIdle();
            Assert.IsType<LoginView>(host.CurrentPage);

            // Another alarm opens the app: the detail's back arrow leads Home, to the Alerts tab.
            Relaunch(new Intent().PutExtra("action", "alarmsplatform").PutExtra("idAlarm", "6f1c1c9e-2f0e-4a51-9a43-1b2f0f6d7a02"));
            Assert.IsType<AlarmDetailView>(host.CurrentPage);
            // Takes the first Image in the page as the back arrow.
            Tap(host.Run(() => host.CurrentPage.Descendants().OfType<Image>().First()));
            Assert.IsType<AlarmView>(host.CurrentPage);
        }
    }
}
