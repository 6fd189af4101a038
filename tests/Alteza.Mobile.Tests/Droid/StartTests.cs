/*
 * Starts the Android app through the shared AppHost fixture and checks what it shows, both in the
 * Forms page tree and, through the platform renderer, in the native widgets behind it. Anything
 * that touches a view goes through host.Run. host.WaitForIdle lets queued UI work finish before a
 * value is read.
 */
using Alteza.Mobile.Cross.Controls;
using Alteza.Mobile.Cross.Views;
using Alteza.Mobile.Droid;
using Alteza.Mobile.Droid.Controls;
using Google.Android.Material.TextField;
using Xunit;
using Platform = Xamarin.Forms.Platform.Android.Platform;

namespace Alteza.Mobile.Tests.Droid
{
    /// <summary>
    /// The Android start and the renderers it hands the pages to.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class StartTests
    {
        /// <summary>
        /// Fixture shared across the collection, so app state left by one test is what the next one
        /// starts from.
        /// </summary>
        readonly AppHost host;

        public StartTests(AppHost host)
        {
            this.host = host;
        }

        [Fact]
        public void StartReachesTheLoginPageAfterTheServerVersionCheck()
        {
            host.StartSignedOut();

            Assert.IsType<LoginView>(host.CurrentPage);
            // A failed version check would leave its error dialog open.
            Assert.Empty(host.Dialogs);
        }

        [Fact]
        public void TextTypedInTheNativeFieldReachesTheExtendedEntry()
        {
            host.StartSignedOut();
            var entry = host.Find<ExtendedEntry>("TxtPassword");

            // The entry's renderer must be the ExtendedEntryRenderer; the text is then set on the
            // native EditText inside its TextInputLayout, not on the Forms entry.
            var renderer = Assert.IsType<ExtendedEntryRenderer>(host.Run(() => Platform.GetRenderer(entry)));
            var field = host.Run(() => renderer.FindViewById<TextInputLayout>(Resource.Id.Tint_Password_TextInputLayout).EditText);
            host.Run(() => field.Text = "Demo2024");
            // The native change reaches the Forms Text property only after queued UI work runs, so
            // the test waits before reading it.
            host.WaitForIdle();

            Assert.Equal("Demo2024", host.Run(() => entry.Text));
        }
    }
}
