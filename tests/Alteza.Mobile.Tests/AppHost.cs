using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Alteza.Mobile.Cross.ViewModels.Base;
using Alteza.Mobile.Droid;
using Android.App;
using Looper = Android.OS.Looper;
using Microsoft.AspNetCore.Builder;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;
using Platform = Xamarin.Forms.Platform.Android.Platform;

namespace Alteza.Mobile.Tests
{
    /// <summary>
    /// Every test that runs the app joins this collection: one app per process (Application.Current,
    /// the main looper, Startup's container).
    /// </summary>
    [CollectionDefinition(Name)]
    public class AppCollection : ICollectionFixture<AppHost>
    {
        public const string Name = "App";
    }

    /// <summary>
    /// The server stand-in on a free loopback port and the app started as Android starts it (see
    /// examples/AndroidHost), in the local environment, with its data in a new folder.
    /// </summary>
    public sealed class AppHost : IDisposable
    {
        static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

        public AppHost()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "alteza-tests-" + Guid.NewGuid().ToString("N"))).FullName);
            Server = Alteza.Mobile.Server.Program.Build(new[] { "--port", "0" });
            Server.StartAsync().GetAwaiter().GetResult();
            Url = Server.Urls.First();
            Environment.SetEnvironmentVariable("ALTEZA_ENVIRONMENT", "local");
            Environment.SetEnvironmentVariable("ALTEZA_LOCAL_PORT", new Uri(Url).Port.ToString());
            Instrumentation.CallApplicationOnCreate(Instrumentation.NewApplication<MainApplication>());
            StartSignedOut();
        }

        public WebApplication Server { get; }

        public string Url { get; }

        public MainActivity Activity { get; private set; }

        public Page CurrentPage => Run(() => Platform.CurrentPage);

        /// <summary>The open dialogs that a user answers (progress dialogs aside), oldest first.</summary>
        public IReadOnlyList<AlertDialog> Dialogs => Dialog.Showing.OfType<AlertDialog>().Where(d => !(d is ProgressDialog)).ToList();

        /// <summary>Signed out, then the launcher's start: a new MainActivity created on the looper.</summary>
        public void StartSignedOut()
        {
            Run(async () =>
            {
                foreach (var dialog in Dialog.Showing)
                    dialog.Dismiss();
                while (PopupNavigation.Instance.PopupStack.Count > 0)
                    await PopupNavigation.Instance.PopAsync();
                if (Xamarin.Forms.Application.Current != null)
                    await SharedData.ClearAllProperties();
            });
            Activity = Instrumentation.NewActivity<MainActivity>();
            Instrumentation.CallActivityOnCreate(Activity, null);
            WaitForIdle();
        }

        /// <summary>From a signed-out start, a user types the name and password on LoginView and
        /// taps its Login button.</summary>
        public void SignIn(string user, string password)
        {
            StartSignedOut();
            var name = Find<Entry>("TxtLogin");
            var secret = Find<Entry>("TxtPassword");
            var login = Find<Button>(Run(() => Alteza.Mobile.Cross.Startup.Resolve<Alteza.Mobile.Cross.Providers.Translate.ITranslateService>().Get("strLogin")));
            Run(() => { name.Text = user; secret.Text = password; });
            Run(() => login.Command.Execute(null));
            WaitForIdle();
        }

        public T Run<T>(Func<T> function) => Looper.MainLooper.Invoke(function);

        public void Run(Action action) => Looper.MainLooper.Invoke(action);

        /// <summary>Runs the work on the looper, as a user's tap does, and waits for all it started.</summary>
        public void Run(Func<Task> work)
        {
            var task = Run<Task>(work);
            WaitForIdle();
            task.GetAwaiter().GetResult();
        }

        public void WaitForIdle()
        {
            if (!Looper.MainLooper.WaitForIdle(Timeout))
                throw new TimeoutException("The main looper did not become idle.");
        }

        public void WaitUntil(Func<bool> condition)
        {
            if (!Looper.MainLooper.WaitUntil(condition, Timeout))
                throw new TimeoutException("The condition did not hold in time.");
        }

        /// <summary>The first element of the type on the current page whose x:Name, text or
        /// placeholder is the one given (any, without one).</summary>
        public T Find<T>(string nameOrText = null) where T : Element => Run(() =>
        {
            var page = Platform.CurrentPage;
            if (nameOrText != null && page.FindByName(nameOrText) is T named)
                return named;
            return page.Descendants().OfType<T>().FirstOrDefault(e => nameOrText == null || Texts(e).Contains(nameOrText));
        });

        /// <summary>Signed in, a user taps the vehicle's row in the list on screen.</summary>
        public void TapVehicle(string serviceCode)
        {
            var list = Find<ListView>();
            var index = Run(() => list.ItemsSource.Cast<Alteza.Mobile.Model.Vehicle.EventModel>().ToList().FindIndex(v => v.ServiceCode == serviceCode));
            Run(() => list.NotifyRowTapped(index, null));
            WaitForIdle();
        }

        /// <summary>A user taps the list's row: the tap its template listens for. It does not wait
        /// for what the tap starts.</summary>
        public void TapRow(ListView list, int index) => Run(() =>
        {
            var row = ((ViewCell)list.TemplatedItems[index]).View;
            var tap = new[] { row }.Concat(row.Descendants().OfType<View>()).SelectMany(v => v.GestureRecognizers).OfType<TapGestureRecognizer>().First();
            tap.Command.Execute(tap.CommandParameter);
        });

        /// <summary>The element's renderer reports each focus change in turn, as when a user enters
        /// (false, true) or leaves (true, false) a field.</summary>
        public void ReportFocus(VisualElement element, params bool[] changes)
        {
            var focused = (BindablePropertyKey)typeof(VisualElement).GetField("IsFocusedPropertyKey", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).GetValue(null);
            Run(() =>
            {
                foreach (var change in changes)
                    ((IElementController)element).SetValueFromRenderer(focused, change);
            });
            WaitForIdle();
        }

        /// <summary>A user taps the button of the dialog on top, once one is open.</summary>
        public void AnswerDialog(string button)
        {
            WaitUntil(() => Dialogs.Count > 0);
            Dialogs.Last().Answer(button);
            WaitForIdle();
        }

        static IEnumerable<string> Texts(Element element)
        {
            switch (element)
            {
                case Label label: return new[] { label.Text };
                case Button button: return new[] { button.Text };
                case InputView input: return new[] { input.Text, input.Placeholder };
                case Page page: return new[] { page.Title };
                default: return new string[0];
            }
        }

        public void Dispose()
        {
            Server.StopAsync().GetAwaiter().GetResult();
        }
    }
}
