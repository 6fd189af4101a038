// Stand-in for the Android host: Android.App. Application and Activity keep Android's lifecycle
// methods; Instrumentation is how a host (the start example, the tests) does Android's part: it
// creates the application and the activity and calls their lifecycle on the main looper. Dialogs
// that are shown stay in Dialog.Showing until a user answers them (AlertDialog.Answer).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public string Theme { get; set; }

        public bool MainLauncher { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public string Value { get; set; }
    }

    public class Application : ContextWrapper
    {
        public Application()
        {
            Context = this;
        }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Context = this;
        }

        /// <summary>The application's context: the latest application created.</summary>
        public static Context Context { get; private set; }

        public virtual void OnCreate()
        {
        }
    }

    public class Window : Java.Lang.Object
    {
        internal Window(Context context)
        {
            DecorView = new FrameLayout(context) { Width = 1080, Height = 1920 };
            ((ViewGroup)DecorView).AddView(new FrameLayout(context) { Id = Android.Resource.Id.Content, Width = 1080, Height = 1920 });
        }

        public View DecorView { get; }
    }

    public class Activity : ContextWrapper
    {
        public Activity()
        {
            Window = new Window(this);
        }

        public Intent Intent { get; set; }

        public Window Window { get; }

        public bool IsFinishing { get; private set; }

        public View FindViewById(int id) => Window.DecorView.FindViewById(id);

        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread)
                action();
            else
                Looper.MainLooper.Post(action);
        }

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnStart()
        {
        }

        protected internal virtual void OnNewIntent(Intent intent)
        {
        }

        protected internal virtual void OnPause()
        {
        }

        protected internal virtual void OnResume()
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        public virtual void Finish()
        {
            IsFinishing = true;
        }
    }

    public class Dialog : Java.Lang.Object
    {
        private static readonly List<Dialog> showing = new List<Dialog>();

        public Dialog(Context context)
        {
            Context = context;
        }

        /// <summary>The dialogs on screen, oldest first.</summary>
        public static IReadOnlyList<Dialog> Showing
        {
            get
            {
                lock (showing)
                    return showing.ToArray();
            }
        }

        public Context Context { get; }

        public string Title { get; private set; }

        public bool Cancelable { get; private set; } = true;

        public bool IsShowing
        {
            get
            {
                lock (showing)
                    return showing.Contains(this);
            }
        }

        public void SetTitle(string title) => Title = title;

        public void SetCancelable(bool flag) => Cancelable = flag;

        public virtual void Show()
        {
            lock (showing)
            {
                if (!showing.Contains(this))
                    showing.Add(this);
            }
        }

        public virtual void Dismiss()
        {
            lock (showing)
                showing.Remove(this);
        }
    }

    public class AlertDialog : Dialog
    {
        private readonly List<KeyValuePair<string, Action>> buttons = new List<KeyValuePair<string, Action>>();

        public AlertDialog(Context context) : base(context)
        {
        }

        public string Message { get; private set; }

        /// <summary>The texts of the dialog's buttons and items, in order.</summary>
        public IReadOnlyList<string> Buttons => buttons.Select(b => b.Key).ToArray();

        public void SetMessage(string message) => Message = message;

        /// <summary>A user taps the button or item with this text: the dialog closes and its action
        /// runs on the main looper.</summary>
        public void Answer(string button)
        {
            var action = buttons.FirstOrDefault(b => b.Key == button).Value;
            if (action == null)
                throw new ArgumentException($"The dialog has no button '{button}'; it has: {string.Join(", ", Buttons)}", nameof(button));
            Looper.MainLooper.Post(() =>
            {
                Dismiss();
                action();
            });
        }

        internal void AddButton(string text, Action action)
        {
            if (text != null && buttons.All(b => b.Key != text))
                buttons.Add(new KeyValuePair<string, Action>(text, action));
        }
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context)
        {
        }
    }

    /// <summary>
    /// Android's part in running the app: a host calls these as the system would. Each runs its work
    /// on the main looper and returns when it is done.
    /// </summary>
    public static class Instrumentation
    {
        private static readonly List<Intent> started = new List<Intent>();

        /// <summary>The intents the app has started (dialer, browser, maps, settings), oldest first.</summary>
        public static IReadOnlyList<Intent> StartedActivities
        {
            get
            {
                lock (started)
                    return started.ToArray();
            }
        }

        /// <summary>Creates the application through its (IntPtr, JniHandleOwnership) constructor.</summary>
        public static T NewApplication<T>() where T : Application
        {
            var constructor = typeof(T).GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null);
            return Looper.MainLooper.Invoke(() =>
            {
                try
                {
                    return (T)constructor.Invoke(new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer });
                }
                catch (TargetInvocationException ex)
                {
                    ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                    throw;
                }
            });
        }

        public static void CallApplicationOnCreate(Application application) => Looper.MainLooper.Invoke(application.OnCreate);

        /// <summary>Creates the activity with the launcher's intent, or the one given.</summary>
        public static T NewActivity<T>(Intent intent = null) where T : Activity, new()
        {
            return Looper.MainLooper.Invoke(() => new T { Intent = intent ?? new Intent(Intent.ActionMain) });
        }

        /// <summary>As a launch does, the activity is started right after it is created.</summary>
        public static void CallActivityOnCreate(Activity activity, Bundle savedInstanceState) => Looper.MainLooper.Invoke(() =>
        {
            activity.OnCreate(savedInstanceState);
            activity.OnStart();
        });

        public static void CallActivityOnNewIntent(Activity activity, Intent intent) => Looper.MainLooper.Invoke(() => activity.OnNewIntent(intent));

        public static void CallActivityOnPause(Activity activity) => Looper.MainLooper.Invoke(activity.OnPause);

        public static void CallActivityOnResume(Activity activity) => Looper.MainLooper.Invoke(activity.OnResume);

        public static void SendBack(Activity activity) => Looper.MainLooper.Invoke(activity.OnBackPressed);

        internal static void Start(Intent intent)
        {
            lock (started)
                started.Add(intent);
        }
    }
}
