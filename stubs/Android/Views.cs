// Stand-in for the Android host: Android.Views. Views are plain objects in a tree, found by id;
// nothing is measured or drawn. LayoutInflater builds views from the app's layout XML files (see
// Resources), giving each view the id its android:id names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text.Method;
using Android.Widget;
using Google.Android.Material.TextField;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public const int NoId = -1;

        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public int Id { get; set; } = NoId;

        public int Width { get; internal set; }

        public int Height { get; internal set; }

        public ViewGroup Parent { get; internal set; }

        public View RootView => Parent?.RootView ?? this;

        /// <summary>
        /// Always Resources.System here; on Android a view's Resources are those of its Context,
        /// which include the app's own.
        /// </summary>
        public Resources Resources => Resources.System;

        public Drawable Background { get; private set; }

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        public int PaddingBottom { get; private set; }

        public event EventHandler Click;

        /// <summary>A user taps the view.</summary>
        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        /// <summary>
        /// A view without an id matches a search for NoId here; Android's findViewById returns null
        /// for NO_ID.
        /// </summary>
        public virtual View FindViewById(int id) => id == Id ? this : null;

        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        public void SetBackground(Drawable background) => Background = background;

        public void SetBackgroundColor(Color color)
        {
            // A new GradientDrawable holds the colour; Android's setBackgroundColor uses a
            // ColorDrawable.
            var drawable = new GradientDrawable();
            drawable.SetColor(color);
            Background = drawable;
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        /// <summary>No drawing: the canvas stays blank.</summary>
        public void Draw(Canvas canvas)
        {
        }

        public virtual bool OnTouchEvent(MotionEvent e) => false;
    }

    public class ViewGroup : View
    {
        private readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public int ChildCount => children.Count;

        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public void AddView(View child)
        {
            // A child that already has a parent is moved here; Android's addView throws
            // IllegalStateException until the old parent removes it.
            child.Parent?.RemoveView(child);
            children.Add(child);
            child.Parent = this;
        }

        public void RemoveView(View child)
        {
            if (children.Remove(child))
                child.Parent = null;
        }

        public override View FindViewById(int id)
        {
            return id == Id ? this : children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);
        }
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3
    }

    public sealed class MotionEvent : Java.Lang.Object
    {
        private float x;
        private float y;

        private MotionEvent()
        {
        }

        public MotionEventActions ActionMasked { get; private set; }

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
        {
            // downTime, eventTime and metaState are dropped; Android keeps them on the event.
            return new MotionEvent { ActionMasked = action, x = x, y = y };
        }

        public float GetX() => x;

        public float GetY() => y;
    }

    /// <summary>
    /// Touch constants. The stand-in's screen has no density, so the touch slop is Android's 8 dp
    /// taken as pixels.
    /// </summary>
    public sealed class ViewConfiguration : Java.Lang.Object
    {
        private ViewConfiguration()
        {
        }

        public int ScaledTouchSlop => 8;

        public static ViewConfiguration Get(Context context) => new ViewConfiguration();
    }

    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        private static readonly XNamespace app = "http://schemas.android.com/apk/res-auto";
        private readonly Context context;

        private LayoutInflater(Context context)
        {
            this.context = context;
        }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        /// <summary>Builds the layout's views; with a root they are added to it and the root is
        /// returned, as on Android.</summary>
        public View Inflate(int resource, ViewGroup root)
        {
            var view = Create(XElement.Load(Resources.LayoutPath(resource)));
            if (root == null)
                return view;
            root.AddView(view);
            return root;
        }

        private View Create(XElement element)
        {
            var tag = element.Name.LocalName;
            View view;
            switch (tag.Substring(tag.LastIndexOf('.') + 1))
            {
                case "TextInputLayout":
                    view = new TextInputLayout(context) { Hint = (string)element.Attribute(android + "hint"), PasswordVisibilityToggleEnabled = (bool?)element.Attribute(app + "passwordToggleEnabled") ?? false };
                    break;
                case "EditText":
                case "TextInputEditText":
                case "AppCompatEditText":
                    view = new EditText(context);
                    break;
                case "TextView":
                    view = new TextView(context);
                    break;
                case "ImageView":
                    view = new ImageView(context);
                    break;
                case "LinearLayout":
                    view = new LinearLayout(context);
                    break;
                default:
                    // An unknown tag becomes a FrameLayout, or a plain View when it has no
                    // children; Android's inflater creates the class the tag names or throws
                    // InflateException.
                    view = element.HasElements ? new FrameLayout(context) : new View(context);
                    break;
            }
            var id = (string)element.Attribute(android + "id");
            if (id != null && id.StartsWith("@"))
                view.Id = Resources.AppId("id", id.Substring(id.IndexOf('/') + 1), true);
            var text = (string)element.Attribute(android + "text");
            if (text != null && view is TextView textView)
                textView.Text = text;
            if (((string)element.Attribute(android + "inputType"))?.Split('|').Contains("textPassword") == true)
                ((TextView)view).TransformationMethod = PasswordTransformationMethod.Instance;
            foreach (var child in element.Elements())
                ((ViewGroup)view).AddView(Create(child));
            return view;
        }
    }
}
