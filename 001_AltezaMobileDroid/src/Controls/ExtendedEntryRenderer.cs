/*
 * Renders ExtendedEntry as a Material TextInputLayout inflated from one of two layouts, one for
 * password entry and one for plain text. On first attach it inflates the layout and applies font
 * size, hint, text color, padding and text. It then listens to the native EditText, so typing
 * flows back into Element.Text. Later property changes flow the other way, copying placeholder,
 * text, font size and color from the element onto the native view. The TextInputLayout is looked
 * up by id on first use and cached in nativeView.
 */
using Android.Views;
using Android.Widget;
using Google.Android.Material.TextField;
using Alteza.Mobile.Cross.Controls;
using Alteza.Mobile.Droid;
using Alteza.Mobile.Droid.Controls;
using System.ComponentModel;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;

[assembly: Xamarin.Forms.ExportRenderer(typeof(ExtendedEntry), typeof(ExtendedEntryRenderer))]
namespace Alteza.Mobile.Droid.Controls
{
    public class ExtendedEntryRenderer : Xamarin.Forms.Platform.Android.AppCompat.ViewRenderer<ExtendedEntry, Android.Views.View>
    {
        #region Private properties
        private TextInputLayout nativeView;
        #endregion

        #region Constructor
        public ExtendedEntryRenderer() : base(MainActivity.ActivityContext) { }
        #endregion

        #region Properties
        /// <summary>
        /// Resolved on first use and cached. It can only be found after SetNativeControl has added
        /// the inflated layout, because the lookup searches this renderer's own view tree.
        /// </summary>
        private TextInputLayout NativeView
        {
            get { return nativeView ?? (nativeView = InitializeNativeView()); }
        }
        #endregion

        #region Methods
        public void SetBackgroundColor()
        {
            NativeView.SetBackgroundColor(Element.BackgroundColor.ToAndroid());
        }

        /// <summary>
        /// IsPassword decides which layout is inflated, and InitializeNativeView reads the same
        /// flag to pick the matching TextInputLayout id. The layout is inflated without a parent
        /// view.
        /// </summary>
        protected override Android.Views.View CreateNativeControl()
        {
            if (Element.IsPassword)
            {
                return LayoutInflater.From(Context).Inflate(Resource.Layout.Entry_Password_Layout, default);
            }
            else
            {
                return LayoutInflater.From(Context).Inflate(Resource.Layout.Entry_Layout, default);
            }
        }

        protected override void OnElementChanged(ElementChangedEventArgs<ExtendedEntry> e)
        {
            base.OnElementChanged(e);

            // Native setup runs only for the first element. When the renderer is reused for a new
            // element, the existing view is kept and only the text is refreshed.
            if (e.OldElement == null)
            {
                Android.Views.View view = CreateNativeControl();
                SetNativeControl(view);
                SetFontSize();
                SetHintText();
                SetTextColor();
                // Padding values are in raw pixels, so they do not scale with screen density.
                NativeView.SetPadding(30, 30, 30, 30);
                SetText();
                NativeView.EditText.TextChanged += EditText_TextChanged;
            }
            else
            {
                SetText();
            }
        }

        /// <summary>
        /// Keeps the Forms element in step with what the user types. Setting Element.Text comes
        /// back through OnElementPropertyChanged, where the equality check stops the value being
        /// written back to the EditText.
        /// </summary>
        void EditText_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            Element.Text = e.Text.ToString();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The cursor is read before the base handler runs so it can be put back after an
            // IsPassword change.
            int cursorPosition = Element.CursorPosition;
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == Xamarin.Forms.Entry.IsPasswordProperty.PropertyName)
            {               
                Element.CursorPosition = cursorPosition;
            }

            if (e.PropertyName == Xamarin.Forms.Entry.PlaceholderProperty.PropertyName)
            {
                SetHintText();
            }

            // Skipping equal text avoids rewriting the EditText, which would raise TextChanged
            // again and move the caret.
            if (e.PropertyName == Xamarin.Forms.Entry.TextProperty.PropertyName
                && NativeView.EditText.Text != Element.Text)
            {
                SetText();
            }

            if (e.PropertyName == Xamarin.Forms.Entry.FontSizeProperty.PropertyName)
            {
                SetFontSize();
            }

            if (e.PropertyName == Xamarin.Forms.Entry.TextColorProperty.PropertyName)
            {
                SetTextColor();
            }
        }

        private TextInputLayout InitializeNativeView()
        {
            if (Element.IsPassword)
            {
                return FindViewById<TextInputLayout>(Resource.Id.Tint_Password_TextInputLayout);
            }
            else
            {
                return FindViewById<TextInputLayout>(Resource.Id.Tint_TextInputLayout);
            }
        }

        private void SetFontSize()
        {
            NativeView.EditText.TextSize = (float)Element.FontSize;
        }

        private void SetHintText()
        {
            NativeView.Hint = Element.Placeholder;
        }

        private void SetText()
        {
            NativeView.EditText.Text = Element.Text;
        }

        private void SetTextColor()
        {
            // For Default, the EditText's current color state list is set again, keeping its
            // themed colors; any other color replaces that list.
            if (Element.TextColor == Xamarin.Forms.Color.Default)
            {
                NativeView.EditText.SetTextColor(NativeView.EditText.TextColors);
            }
            else
            {

                NativeView.EditText.SetTextColor(Element.TextColor.ToAndroid());
            }
        }
        #endregion
    }
}
