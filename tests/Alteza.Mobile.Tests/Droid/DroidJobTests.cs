/*
 * Drives the running app through the shared AppHost and checks what reaches Android. It reads
 * native renderers and views found by walking the window's view tree. It also reads recorded lists
 * such as Snackbar.Shown, Share.Requests, Instrumentation.StartedActivities and Crashes.Errors.
 * Helpers sign in, open vehicle ABC123's detail or route, and find a view model on the page or its
 * tabs. App state is read inside host.Run, and WaitForIdle or WaitUntil let posted work finish
 * first. The static Permissions.Denied switch is reset in a finally so later tests see permissions
 * granted.
 */
using System;
using System.IO;
using System.Linq;
using Alteza.Mobile.Cross;
using Alteza.Mobile.Cross.Controls;
using Alteza.Mobile.Cross.Controls.Views;
using Alteza.Mobile.Cross.Providers.Translate;
using Alteza.Mobile.Cross.ViewModels;
using Alteza.Mobile.Cross.Views;
using Alteza.Mobile.Droid;
using Alteza.Mobile.Droid.Controls;
using Android.App;
using Android.Widget;
using Google.Android.Material.Snackbar;
using Google.Android.Material.TextField;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using Platform = Xamarin.Forms.Platform.Android.Platform;

namespace Alteza.Mobile.Tests.Droid
{
    /// <summary>
    /// The Droid project's own jobs (renderers, effect, snackbars, share, screenshot, phone, push,
    /// crash reporting, permissions, back button, data clean-up) on the Android stand-in.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class DroidJobTests
    {
        readonly AppHost host;

        public DroidJobTests(AppHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// Texts are compared with the translation the app itself resolves, so the asserts don't
        /// depend on the resources' language.
        /// </summary>
        string T(string key) => host.Run(() => Startup.Resolve<ITranslateService>().Get(key));

        /// <summary>The page's view model of the type, on the page or one of its tabs.</summary>
        TViewModel ViewModel<TViewModel>() where TViewModel : class => host.Run(() =>
        {
            var page = host.CurrentPage;
            // Tries the page's own context first. Then it tries the first tab whose context has
            // the type, when the page sits in a TabbedPage or is one. Otherwise it gives null.
            return page.BindingContext as TViewModel ?? (page.Parent as TabbedPage ?? page as TabbedPage)?.Children.Select(c => c.BindingContext).OfType<TViewModel>().FirstOrDefault();
        });

        /// <summary>Signed in as demo, a user taps vehicle ABC123 in the list: its detail opens.</summary>
        VehicleDetailViewModel OpenDetail()
        {
            host.SignIn("demo", "Demo2024");
            host.TapVehicle("ABC123");
            Assert.IsType<VehicleDetailView>(host.CurrentPage);
            return host.Run(() => (VehicleDetailViewModel)host.CurrentPage.BindingContext);
        }

        /// <summary>
        /// Assert.IsType fails the test unless the renderer has that type, and returns it typed.
        /// </summary>
        TRenderer RendererOf<TRenderer>(VisualElement element) => Assert.IsType<TRenderer>(host.Run(() => Platform.GetRenderer(element)));

        [Fact]
        public void EntriesChecksSearchBarsAndSwitchesGetTheirNativeRenderers()
        {
            host.StartSignedOut();
            var name = host.Find<ExtendedEntry>("TxtLogin");
            // The login entry's renderer inflates a layout holding a TextInputLayout whose hint
            // and text size follow the entry's Placeholder and FontSize.
            var field = host.Run(() => RendererOf<ExtendedEntryRenderer>(name).FindViewById<TextInputLayout>(Resource.Id.Tint_TextInputLayout));
            Assert.Equal(host.Run(() => name.Placeholder), field.Hint);
            Assert.Equal(host.Run(() => (float)name.FontSize), field.EditText.TextSize);
            // The password entry gets its own layout.
            Assert.NotNull(host.Run(() => RendererOf<ExtendedEntryRenderer>(host.Find<ExtendedEntry>("TxtPassword")).FindViewById<TextInputLayout>(Resource.Id.Tint_Password_TextInputLayout)));
            // Changes made after creation reach the native field too, as the next asserts check.
            host.Run(() => { name.Placeholder = "probe"; name.TextColor = Color.Red; });
            Assert.Equal("probe", field.Hint);
            // Colours are compared as ARGB integers, the form TextColors gives.
            Assert.Equal(Color.Red.ToAndroid().ToArgb(), field.EditText.TextColors.DefaultColor);

            var toggle = host.Find<Xamarin.Forms.Switch>();
            var native = RendererOf<ExtendedSwitchRenderer>(toggle);
            // Checking the native control updates IsToggled, and setting IsToggled below changes
            // the thumb back, so the renderer syncs both ways.
            host.Run(() => native.Control.Checked = true);
            Assert.True(host.Run(() => toggle.IsToggled));
            // The thumb's colour filter differs between checked and unchecked.
            Assert.Equal(new Android.Graphics.Color(64, 128, 248), native.Control.ThumbDrawable.ColorFilter.Color);
            host.Run(() => toggle.IsToggled = false);
            Assert.Equal(new Android.Graphics.Color(215, 218, 220), native.Control.ThumbDrawable.ColorFilter.Color);

            // Signed in, the vehicles' search bar and the filter page's checks.
            host.SignIn("demo", "Demo2024");
            var search = RendererOf<ExtendedSearchBarRenderer>(host.Find<SearchBar>());
            // The search bar's background is a GradientDrawable with rounded corners of radius 60.
            Assert.Equal(60f, ((Android.Graphics.Drawables.GradientDrawable)search.Control.Background).CornerRadius);
            host.Run(() => ViewModel<VehicleViewModel>().SearchBarContext.NavigateFilterCommand.Execute(null));
            host.WaitForIdle();
            Assert.IsType<FilterView>(host.CurrentPage);
            // A user taps a state's row: its check shows the other image.
            var image = host.Run(() => Views(host.Activity.Window.DecorView).OfType<ExtendedCheckRenderer>().First(r => !r.Element.IsRadioButton));
            // A local function, re-read after the tap, so it follows the check's new state.
            int Expected() => host.Run(() => image.Element.Checked) ? Resource.Drawable.ic_checked : Resource.Drawable.ic_unchecked;
            Assert.Equal(Expected(), image.Control.ImageResource);
            var shown = image.Control.ImageResource;
            // Runs the row Grid's first tap command with the check's BindingContext, as a tap on
            // the row would.
            host.Run(() => ((TapGestureRecognizer)((Grid)image.Element.Parent).GestureRecognizers[0]).Command.Execute(image.Element.BindingContext));
            host.WaitForIdle();
            // The image changes, and the next assert checks it matches the new state.
            Assert.NotEqual(shown, image.Control.ImageResource);
            Assert.Equal(Expected(), image.Control.ImageResource);
        }

        [Fact]
        public void TheSafetyRouteActivationShowsItsTooltipUntilTapped()
        {
            OpenDetail();
            // Gives the first TextView whose text starts with the tooltip's title, or null once
            // none is shown.
            string Tip() => host.Run(() => Views(host.Activity.Window.DecorView).OfType<TextView>().Select(v => v.Text).FirstOrDefault(t => t.StartsWith(T("strSRActivationTipTitle"))));

            Assert.Contains(T("strSRActivationTipBody"), Tip());
            // The badge carrying the tooltip is found through TooltipEffect's attached HasTooltip
            // value.
            var badge = host.Run(() => host.CurrentPage.Descendants().OfType<CustomBadge>().First(b => Alteza.Mobile.Cross.Effects.TooltipEffect.GetHasTooltip(b)));
            // A click on the badge's native view closes the tooltip.
            host.Run(() => Platform.GetRenderer(badge).View.PerformClick());
            Assert.Null(Tip());
        }

        [Fact]
        public void LocatingAVehicleShowsASnackbarWhoseActionOpensItsDetail()
        {
            host.SignIn("demo", "Demo2024");
            var vehicles = ViewModel<VehicleViewModel>();
            // Counted first, so the wait is for a new snackbar, not an earlier test's.
            var before = Snackbar.Shown.Count;
            host.Run(() => vehicles.OpenListCommand.Execute(vehicles.VehiclesSource.First(v => v.ServiceCode == "ABC123")));
            host.AnswerDialog("Locate");
            host.WaitUntil(() => Snackbar.Shown.Count > before);

            var snack = Snackbar.Shown.Last();
            Assert.Equal(T("strView"), snack.ActionText);
            Assert.Equal(Android.Graphics.Color.ParseColor("#FBBC0C").ToArgb(), snack.ActionTextColor);
            // Runs the snackbar's action as a tap on its button would.
            snack.PerformAction();
            host.WaitForIdle();
            Assert.IsType<VehicleDetailView>(host.CurrentPage);
        }

        /// <summary>From ABC123's detail, a user opens today's route.</summary>
        VehicleRouteViewModel OpenRoute()
        {
            var detail = OpenDetail();
            host.Run(() => detail.RouteCommand.Execute(null));
            host.WaitForIdle();
            return (VehicleRouteViewModel)Assert.IsType<VehicleRouteView>(host.CurrentPage).BindingContext;
        }

        [Fact]
        public void SharingTheRouteCapturesTheScreenAndSharesItAsAPngFile()
        {
            var route = OpenRoute();
            var downloads = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).AbsolutePath;
            // Counted first so the assert below expects exactly one new PNG.
            var written = Directory.GetFiles(downloads, "*.png").Length;
            var before = Xamarin.Essentials.Share.Requests.Count;

            host.Run(() => route.ShareCommand.Execute(null));
            host.WaitUntil(() => Xamarin.Essentials.Share.Requests.Count > before);

            var shared = Xamarin.Essentials.Share.Requests.Last();
            Assert.Equal("compartir", shared.Title);
            Assert.Equal(written + 1, Directory.GetFiles(downloads, "*.png").Length);
            // The screen's size, 1080 x 1920, in the PNG header.
            Assert.Equal(new byte[] { 0, 0, 4, 56, 0, 0, 7, 128 }, File.ReadAllBytes(shared.File.FullPath).Skip(16).Take(8).ToArray());
        }

        [Fact]
        public void RefusedStoragePermissionsAreAskedForUntilGrantedAndNothingIsShared()
        {
            var route = OpenRoute();
            var before = Xamarin.Essentials.Share.Requests.Count;
            // Makes permission requests come back refused until reset; the finally resets it even
            // when an assert fails.
            Xamarin.Essentials.Permissions.Denied = true;
            try
            {
                host.Run(() => route.ShareCommand.Execute(null));
                host.WaitUntil(() => host.Dialogs.Any(d => d.Title == "Permission"));
                host.AnswerDialog("Deny");
                // After Deny the app asks again.
                host.WaitUntil(() => host.Dialogs.Any(d => d.Title == "Permission"));
                // The user allows it this time.
                Xamarin.Essentials.Permissions.Denied = false;
                host.AnswerDialog("Allow");
                // Granting closes the dialog but doesn't resume the share: no request was added.
                Assert.DoesNotContain(host.Dialogs, d => d.Title == "Permission");
                Assert.Equal(before, Xamarin.Essentials.Share.Requests.Count);

                // Refused for good: the request is not made again (the looper goes idle).
                Xamarin.Essentials.Permissions.Denied = true;
                host.Run(() => route.ShareCommand.Execute(null));
                host.AnswerDialog("Don't ask again");
                Assert.DoesNotContain(host.Dialogs, d => d.Title == "Permission");
                // Still no share after a final refusal.
                Assert.Equal(before, Xamarin.Essentials.Share.Requests.Count);
            }
            finally
            {
                Xamarin.Essentials.Permissions.Denied = false;
            }
        }

        [Fact]
        public void ThePhoneDialsOpensItsSettingsAndTheMapsApp()
        {
            host.SignIn("demo", "Demo2024");
            var settings = ViewModel<SettingViewModel>();
            // Settings and Contact load after the page shows, so the test waits for both.
            host.WaitUntil(() => settings.Settings != null && settings.Contact != null);
            // The setting with Id 3 leads to the contact detail, as the next assert checks.
            host.Run(() => settings.GoToNavigateCommand.Execute(settings.Settings.First(s => s.Id == 3)));
            host.WaitForIdle();
            var contact = Assert.IsType<ContactDetailViewModel>(host.Run(() => host.CurrentPage.BindingContext));
            host.Run(() => contact.DialNumberCommand.Execute(contact.ContactVisible.ContactDetail.ContactInformationModels.First(c => c.Type == "phone")));
            // A DIAL intent with a tel: URI, whose leading plus is percent-encoded as %2B.
            Assert.Equal("Intent { act=android.intent.action.DIAL dat=tel:%2B5716012345 }", Instrumentation.StartedActivities.Last().ToString());

            host.Run(() => Startup.Resolve<Alteza.Mobile.Cross.Providers.Navigation.INavigationService>().NavigateTo<NotificationSettingViewModel>(Alteza.Mobile.Cross.Enum.LoadPage.OnAppering));
            host.Run(() => ((NotificationSettingViewModel)host.CurrentPage.BindingContext).GoToSettingsCommand.Execute(null));
            host.WaitForIdle();
            // The app opens its own page in the system settings.
            Assert.Equal(Android.Provider.Settings.ActionApplicationSettings, Instrumentation.StartedActivities.Last().Action);

            // OpenDetail signs in again and opens ABC123's detail.
            var detail = OpenDetail();
            host.Run(() => detail.NavigateActionsVehicleCommand.Execute(detail.MenuActionsVehicle.First(a => a.Type == Alteza.Mobile.Model.Traffic.MenuActionsModel.CommandType.ViewIndicators)));
            // A confirmation comes first; the maps app opens only after it is accepted.
            host.AnswerDialog(T("strAccept"));
            // A geo: URI with the coordinates, repeated in q= with the service code as label.
            Assert.Equal("geo:4.6486,-74.0628?q=4.6486,-74.0628 (ABC123)", Instrumentation.StartedActivities.Last().Data.ToString());
        }

        [Fact]
        public void PushIsSetUpAtLaunchAndATappedAlarmNotificationOpensTheAlarm()
        {
            host.SignIn("demo", "Demo2024");
            var push = Startup.Resolve<Alteza.Mobile.Model.Configuration.ISettings>().PushNotification;
            // Sign-in sets up push: the channel id, the hub path from ISettings, and a
            // registration token.
            Assert.Equal("DefaultChannel", Plugin.AzurePushNotification.AzurePushNotificationManager.DefaultNotificationChannelId);
            Assert.Equal(push.HubName, Plugin.AzurePushNotification.AzurePushNotificationManager.NotificationHubPath);
            Assert.False(string.IsNullOrEmpty(Plugin.AzurePushNotification.CrossAzurePushNotification.Current.Token));

            // The extras a tapped alarm notification carries, delivered to the running activity
            // through OnNewIntent.
            var tap = new Android.Content.Intent().PutExtra("action", "alarmsplatform").PutExtra("idAlarm", "6f1c1c9e-2f0e-4a51-9a43-1b2f0f6d7a01");
            Instrumentation.CallActivityOnNewIntent(host.Activity, tap);
            host.WaitForIdle();
            Assert.IsType<AlarmDetailView>(host.CurrentPage);
        }

        [Fact]
        public void UnhandledErrorsAreReportedAndTheAppKeepsRunning()
        {
            host.StartSignedOut();
            var error = new InvalidOperationException("probe");
            // The throw runs on the main looper outside any caller; it is expected to be recorded
            // by Crashes while the login page stays up.
            Android.OS.Looper.MainLooper.Post(() => throw error);
            host.WaitForIdle();
            Assert.Contains(Microsoft.AppCenter.Crashes.Crashes.Errors.ToList(), e => e.Exception == error);
            Assert.IsType<LoginView>(host.CurrentPage);
        }

        [Fact]
        public void TheBackButtonClosesAPopupBeforeThePage()
        {
            host.SignIn("demo", "Demo2024");
            var home = host.CurrentPage;
            host.Run(() => ViewModel<VehicleViewModel>().ActiveSaveModeCommand.Execute(null));
            host.WaitForIdle();
            Assert.IsType<SafetyRouteValidationPopupView>(host.CurrentPage);

            // Back closes only the popup: the same home page returns and the activity isn't
            // finishing.
            Instrumentation.SendBack(host.Activity);
            host.WaitForIdle();
            Assert.Same(home, host.CurrentPage);
            Assert.False(host.Activity.IsFinishing);
        }

        [Fact]
        public void TheZoomTablesFileIsDeletedOnlyOnce()
        {
            var app = (Android.App.Application)Android.App.Application.Context;
            var file = Path.Combine(app.FilesDir.AbsolutePath, "ZoomTables.data");
            File.WriteAllText(file, "stale");
            // A start with a ZoomTables.data file present removes it.
            Instrumentation.CallApplicationOnCreate(app);
            Assert.False(File.Exists(file));

            // A second start leaves the new file in place, so the removal doesn't happen on every
            // OnCreate.
            File.WriteAllText(file, "new");
            Instrumentation.CallApplicationOnCreate(app);
            Assert.True(File.Exists(file));
            File.Delete(file);
        }

        /// <summary>
        /// Depth-first: the view itself, then each child's subtree in child order. yield makes it
        /// lazy, so First stops at the first match.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Android.Views.View> Views(Android.Views.View view)
        {
            yield return view;
            if (view is Android.Views.ViewGroup group)
                for (var i = 0; i < group.ChildCount; i++)
                    foreach (var inner in Views(group.GetChildAt(i)))
                        yield return inner;
        }
    }
}
