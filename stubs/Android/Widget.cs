// Stand-in for the Android host: Android.Widget. Plain views that keep their text, image, check state
// and colours. Toasts that are shown stay in Toast.Shown for a user of the stand-in to read.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Method;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public class LayoutParams : Java.Lang.Object
        {
        }
    }

    public class TextView : View
    {
        private string text = "";

        public TextView(Context context) : base(context)
        {
        }

        /// <summary>Setting a different text raises TextChanged, as typing does.</summary>
        public string Text
        {
            get => text;
            set
            {
                var old = text;
                text = value ?? "";
                // Setting the same text raises nothing here, while Android's setText notifies its
                // text watchers on every call.
                if (old != text)
                    TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, old.Length, text.Length));
            }
        }

        public float TextSize { get; set; } = 14;

        /// <summary>A password's PasswordTransformationMethod hides the text; null shows it.</summary>
        public ITransformationMethod TransformationMethod { get; set; }

        public Typeface Typeface { get; set; } = Typeface.Default;

        public ColorStateList TextColors { get; private set; } = ColorStateList.ValueOf(Color.Black);

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public void SetTextColor(Color color) => TextColors = ColorStateList.ValueOf(color);

        public void SetTextColor(ColorStateList colors) => TextColors = colors;
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }

        public int SelectionStart { get; private set; }

        /// <summary>
        /// Any index is kept; Android's setSelection throws IndexOutOfBoundsException for an index
        /// outside the text.
        /// </summary>
        public void SetSelection(int index) => SelectionStart = index;
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public int ImageResource { get; private set; }

        public void SetImageResource(int resId) => ImageResource = resId;
    }

    public class Switch : TextView
    {
        private bool isChecked;

        public Switch(Context context) : base(context)
        {
        }

        public Drawable ThumbDrawable { get; set; } = new GradientDrawable();

        /// <summary>Setting a different state raises CheckedChange, as a tap does.</summary>
        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                CheckedChange?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler CheckedChange;
    }

    /// <summary>A search box: its text field and close button carry the framework's ids.</summary>
    public class SearchView : LinearLayout
    {
        public SearchView(Context context) : base(context)
        {
            AddView(new EditText(context) { Id = Resources.System.GetIdentifier("android:id/search_src_text", null, null) });
            AddView(new ImageView(context) { Id = Resources.System.GetIdentifier("android:id/search_close_btn", null, null) });
        }

        public EditText QueryField => (EditText)GetChildAt(0);
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public class Toast : Java.Lang.Object
    {
        private static readonly List<Toast> shown = new List<Toast>();

        private Toast(string text, ToastLength duration)
        {
            Text = text;
            Duration = duration;
        }

        /// <summary>Every toast shown, oldest first.</summary>
        public static IReadOnlyList<Toast> Shown
        {
            get
            {
                lock (shown)
                    return shown.ToArray();
            }
        }

        public string Text { get; }

        public ToastLength Duration { get; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text, duration);

        public void Show()
        {
            lock (shown)
                shown.Add(this);
        }
    }
}
