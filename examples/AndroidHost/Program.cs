// Start example: does Android's part of starting the app, and no more. It creates MainApplication
// through its (IntPtr, JniHandleOwnership) constructor and calls OnCreate, creates MainActivity and
// runs its OnCreate on the main looper (stubs/Android), then prints the page on screen and the open
// dialogs and toasts whenever they change, until it is stopped (Ctrl+C). The app's environment and
// the server stand-in's port come from ALTEZA_ENVIRONMENT and ALTEZA_LOCAL_PORT (see the README).
using System;
using System.Linq;
using System.Text;
using System.Threading;
using Android.App;
using Android.OS;
using Android.Widget;
using Alteza.Mobile.Droid;
using Xamarin.Forms;
using Platform = Xamarin.Forms.Platform.Android.Platform;

namespace AndroidHost
{
    public static class Program
    {
        public static void Main()
        {
            var application = Instrumentation.NewApplication<MainApplication>();
            Instrumentation.CallApplicationOnCreate(application);
            var activity = Instrumentation.NewActivity<MainActivity>();
            Instrumentation.CallActivityOnCreate(activity, null);

            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            string shown = null;
            var toasts = 0;
            do
            {
                Looper.MainLooper.WaitForIdle(TimeSpan.FromSeconds(5));
                var screen = Looper.MainLooper.Invoke(Describe);
                if (screen != shown)
                    Console.WriteLine(shown = screen);
                foreach (var toast in Toast.Shown.Skip(toasts))
                    Console.WriteLine("[Toast] " + toast.Text);
                toasts = Toast.Shown.Count;
            }
            while (!stop.Wait(500));
        }

        /// <summary>The page on screen: its type and title, the texts of its visible labels, entries
        /// and buttons, then each open dialog.</summary>
        public static string Describe()
        {
            var text = new StringBuilder();
            var page = Platform.CurrentPage;
            text.AppendLine($"== {page?.GetType().Name ?? "(no page)"}: {page?.Title}");
            foreach (var element in page?.Descendants() ?? Enumerable.Empty<Element>())
            {
                if (!Visible(element))
                    continue;
                if (element is Label label && !string.IsNullOrEmpty(label.Text ?? label.FormattedText?.ToString()))
                    text.AppendLine("  [Label] " + (label.Text ?? label.FormattedText.ToString()));
                else if (element is Entry entry)
                    text.AppendLine($"  [Entry] {entry.Placeholder}: {(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}");
                else if (element is Button button)
                    text.AppendLine("  [Button] " + button.Text);
            }
            foreach (var dialog in Dialog.Showing)
            {
                var alert = dialog as AlertDialog;
                text.AppendLine($"  [Dialog] {dialog.Title}: {alert?.Message} [{string.Join(" | ", alert?.Buttons ?? new string[0])}]");
            }
            return text.ToString().TrimEnd();
        }

        static bool Visible(Element element)
        {
            for (; element != null; element = element.Parent)
            {
                if (element is VisualElement visual && !visual.IsVisible)
                    return false;
            }
            return true;
        }
    }
}
