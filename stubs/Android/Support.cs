// Stand-in for the Android host: Android.Net, Android.Provider, Android.Telephony, Android.Text(.Method),
// AndroidX (Core, AppCompat), Material (Snackbar, TextInputLayout), Play services maps and the
// tooltips binding (Com.Tomergoldst.Tooltips). Permission requests and snackbars wait for a user of
// the stand-in: a permission request is a dialog in Dialog.Showing, snackbars stay in Snackbar.Shown.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;

namespace Android.Net
{
    public sealed class Uri : Java.Lang.Object
    {
        private readonly string text;

        private Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        /// <summary>Percent-encodes all but letters, digits and _-!.~'()*.</summary>
        public static string Encode(string s)
        {
            var result = new StringBuilder();
            foreach (var b in Encoding.UTF8.GetBytes(s))
            {
                var c = (char)b;
                if (b < 128 && (char.IsLetterOrDigit(c) || "_-!.~'()*".IndexOf(c) >= 0))
                    result.Append(c);
                else
                    result.Append('%').Append(b.ToString("X2"));
            }
            return result.ToString();
        }

        public override string ToString() => text;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionApplicationSettings = "android.settings.APPLICATION_SETTINGS";
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";

        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>ANDROID_ID is 16 hex digits, fixed for this machine and user.</summary>
            public static string GetString(ContentResolver resolver, string name)
            {
                // Only ANDROID_ID is known. Any other setting name gives null here, where Android
                // returns that setting's stored value.
                if (name != AndroidId)
                    return null;
                using (var sha = SHA256.Create())
                {
                    var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(System.Environment.MachineName + "/" + System.Environment.UserName));
                    return string.Concat(hash.Take(8).Select(b => b.ToString("x2")));
                }
            }
        }
    }
}

namespace Android.Telephony
{
    public enum PhoneType
    {
        None = 0,
        Gsm = 1,
        Cdma = 2,
        Sip = 3
    }

    /// <summary>The stand-in device is a GSM phone.</summary>
    public class TelephonyManager : Java.Lang.Object
    {
        public PhoneType PhoneType => PhoneType.Gsm;

        public static TelephonyManager FromContext(Context context) => new TelephonyManager();
    }
}

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount)
        {
            Text = text;
            Start = start;
            BeforeCount = beforeCount;
            AfterCount = afterCount;
        }

        public IEnumerable<char> Text { get; }

        public int Start { get; }

        public int BeforeCount { get; }

        public int AfterCount { get; }
    }

    public interface ISpanned
    {
    }
}

namespace Android.Text.Method
{
    public interface ITransformationMethod
    {
    }

    public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        public static PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod();
    }
}

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        private static readonly HashSet<string> neverAsked = new HashSet<string>();

        /// <summary>
        /// The system asks the user; the answer comes back in OnRequestPermissionsResult. Once the
        /// user has chosen not to be asked again, the request is refused at once with no dialog.
        /// </summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            // Nothing here checks whether a permission is already granted, so a second request for
            // it shows the dialog again. Android answers such a request as granted without asking.
            var refused = permissions.Select(p => Permission.Denied).ToArray();
            // The request is refused without a dialog only when every permission in it is in the
            // never-ask set. One new permission brings the dialog back for all of them, and one
            // answer then covers the whole list, where Android asks only for those it still may.
            if (permissions.All(neverAsked.Contains))
            {
                Looper.MainLooper.Post(() => activity.OnRequestPermissionsResult(requestCode, permissions, refused));
                return;
            }

            var dialog = new AlertDialog(activity);
            dialog.SetTitle("Permission");
            dialog.SetMessage(string.Join(", ", permissions));
            dialog.AddButton("Allow", () => activity.OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Permission.Granted).ToArray()));
            dialog.AddButton("Deny", () => activity.OnRequestPermissionsResult(requestCode, permissions, refused));
            dialog.AddButton("Don't ask again", () =>
            {
                neverAsked.UnionWith(permissions);
                activity.OnRequestPermissionsResult(requestCode, permissions, refused);
            });
            dialog.Show();
        }

        /// <summary>
        /// Asked after a refusal: true while the user may still be asked, false once the user has
        /// chosen not to be asked again.
        /// </summary>
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission)
            => !neverAsked.Contains(permission);
    }
}

namespace AndroidX.Core.Text
{
    public static class HtmlCompat
    {
        public const int FromHtmlSeparatorLineBreakDiv = 16;

        /// <summary>The text of the HTML: tags dropped, entities decoded, a block ends a line.</summary>
        public static ISpanned FromHtml(string source, int flags)
        {
            // The flags are not read, and only closing div, h and p tags end a line. A br or li
            // tag therefore gives no line break here, unlike Android's HTML parser.
            var text = Regex.Replace(source, @"</(div|h\d|p)>", "\n", RegexOptions.IgnoreCase);
            return new Spanned(WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", "")).Trim());
        }

        private sealed class Spanned : Java.Lang.Object, ISpanned
        {
            private readonly string text;

            public Spanned(string text)
            {
                this.text = text;
            }

            public override string ToString() => text;
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Activity
    {
    }
}

namespace Google.Android.Material.Snackbar
{
    public class Snackbar : Java.Lang.Object
    {
        private static readonly List<Snackbar> shown = new List<Snackbar>();
        private Action<View> action;

        private Snackbar(View view, string text, int duration)
        {
            View = view ?? throw new ArgumentException("No suitable parent found from the given view.");
            Text = text;
            Duration = duration;
        }

        /// <summary>Every snackbar shown, oldest first.</summary>
        public static IReadOnlyList<Snackbar> Shown
        {
            get
            {
                lock (shown)
                    return shown.ToArray();
            }
        }

        public View View { get; }

        public string Text { get; }

        public int Duration { get; }

        public string ActionText { get; private set; }

        public int ActionTextColor { get; private set; }

        public static Snackbar Make(View view, string text, int duration) => new Snackbar(view, text, duration);

        public Snackbar SetActionTextColor(int color)
        {
            ActionTextColor = color;
            return this;
        }

        public Snackbar SetAction(string text, Action<View> listener)
        {
            ActionText = text;
            action = listener;
            return this;
        }

        public void Show()
        {
            // Duration is never used, so the bar is never hidden. Android's snackbar hides itself
            // once its duration has passed.
            lock (shown)
                shown.Add(this);
        }

        /// <summary>A user taps the action: it runs on the main looper.</summary>
        public void PerformAction()
        {
            var listener = action ?? throw new InvalidOperationException("The snackbar has no action.");
            Looper.MainLooper.Post(() => listener(View));
        }
    }
}

namespace Google.Android.Material.TextField
{
    public class TextInputLayout : LinearLayout
    {
        /// <summary>Its end icon: with the password toggle on, a tap shows the field's text or hides
        /// it again, as Material's toggle does.</summary>
        public TextInputLayout(Context context) : base(context)
        {
            var endIcon = new ImageView(context) { Id = Resources.AppId("id", "text_input_end_icon", true) };
            endIcon.Click += (sender, e) =>
            {
                if (PasswordVisibilityToggleEnabled)
                    EditText.TransformationMethod = EditText.TransformationMethod is PasswordTransformationMethod ? null : PasswordTransformationMethod.Instance;
            };
            AddView(endIcon);
        }

        public string Hint { get; set; }

        public bool PasswordVisibilityToggleEnabled { get; set; }

        /// <summary>The text field inside the layout.</summary>
        public EditText EditText => Find(this);

        private static EditText Find(ViewGroup group)
        {
            for (var i = 0; i < group.ChildCount; i++)
            {
                var child = group.GetChildAt(i);
                var found = child as EditText ?? (child is ViewGroup inner ? Find(inner) : null);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}

namespace Android.Gms.Maps
{
    public static class MapsInitializer
    {
        public static bool IsInitialized { get; private set; }

        public static void Initialize(Context context) => IsInitialized = true;
    }
}

namespace Com.Tomergoldst.Tooltips
{
    public class ToolTip : Java.Lang.Object
    {
        private ToolTip(Builder builder)
        {
            Anchor = builder.Anchor;
            Root = builder.Root;
            Message = builder.Message;
            Position = builder.Position;
            Align = builder.Align;
            BackgroundColor = builder.BackgroundColor;
            TextColor = builder.TextColor;
        }

        public View Anchor { get; }

        public ViewGroup Root { get; }

        public ISpanned Message { get; }

        public int Position { get; }

        public int Align { get; }

        public int BackgroundColor { get; }

        public int TextColor { get; }

        public class Builder : Java.Lang.Object
        {
            public Builder(Context context, View anchor, ViewGroup root, ISpanned message, int position)
            {
                Anchor = anchor;
                Root = root;
                Message = message;
                Position = position;
            }

            internal View Anchor { get; }

            internal ViewGroup Root { get; }

            internal ISpanned Message { get; }

            internal int Position { get; }

            internal int Align { get; private set; }

            internal int BackgroundColor { get; private set; }

            internal int TextColor { get; private set; }

            public Builder SetAlign(int align)
            {
                Align = align;
                return this;
            }

            public Builder SetBackgroundColor(int color)
            {
                BackgroundColor = color;
                return this;
            }

            public Builder SetTextColor(int color)
            {
                TextColor = color;
                return this;
            }

            public ToolTip Build() => new ToolTip(this);
        }
    }

    /// <summary>Shows a tooltip as a text view in its root view, until it is dismissed.</summary>
    public class ToolTipsManager : Java.Lang.Object
    {
        private readonly ITipListener listener;
        private readonly Dictionary<View, TextView> tips = new Dictionary<View, TextView>();

        public ToolTipsManager(ITipListener listener)
        {
            this.listener = listener;
        }

        public interface ITipListener
        {
            void OnTipDismissed(View view, int anchorViewId, bool byUser);
        }

        public View Show(ToolTip tip)
        {
            if (tip.Root == null || tips.ContainsKey(tip.Anchor))
                return null;
            // The tip's position, alignment and colours are kept but never applied: the text view
            // is just appended to the root. The tooltips library colours the tip and places it
            // beside its anchor.
            var view = new TextView(tip.Anchor.Context) { Text = tip.Message.ToString() };
            tip.Root.AddView(view);
            tips[tip.Anchor] = view;
            return view;
        }

        public bool FindAndDismiss(View anchor)
        {
            if (anchor == null || !tips.TryGetValue(anchor, out var view))
                return false;
            tips.Remove(anchor);
            view.Parent?.RemoveView(view);
            listener?.OnTipDismissed(view, anchor.Id, false);
            return true;
        }
    }
}
