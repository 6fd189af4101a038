// Stand-in for Xamarin.Forms' Android platform: the renderer bases (VisualElementRenderer,
// ViewRenderer, FrameRenderer, SearchBarRenderer, SwitchRenderer), PlatformEffect and the colour and
// font conversions. A renderer is a view group that holds its native control; it is handed its
// element through SetElement, follows the element's property changes, and attaches the element's
// effects. The search bar and switch renderers keep their native control and element in step both
// ways; nothing is drawn.
using System;
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AColor = Android.Graphics.Color;
using ASwitch = Android.Widget.Switch;
using AView = Android.Views.View;

namespace Xamarin.Forms.Platform.Android
{
    public interface IVisualElementRenderer : IRegisterable, IDisposable
    {
        VisualElement Element { get; }

        AView View { get; }

        void SetElement(VisualElement element);
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    public abstract class VisualElementRenderer<TElement> : ViewGroup, IVisualElementRenderer, IEffectControlProvider where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context)
        {
        }

        public TElement Element { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        AView IVisualElementRenderer.View => this;

        internal virtual AView EffectControl => null;

        public event EventHandler<ElementChangedEventArgs<TElement>> ElementChanged;

        public void SetElement(TElement element)
        {
            var old = Element;
            if (old != null)
                old.PropertyChanged -= SendElementPropertyChanged;
            Element = element;
            if (element != null)
                element.PropertyChanged += SendElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, element));
            if (element != null)
                element.EffectControlProvider = this;
        }

        void IVisualElementRenderer.SetElement(VisualElement element) => SetElement((TElement)element);

        void IEffectControlProvider.RegisterEffect(Effect effect)
        {
            if (effect is PlatformEffect platformEffect)
            {
                platformEffect.SetContainer(this);
                platformEffect.SetControl(EffectControl);
            }
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) => ElementChanged?.Invoke(this, e);

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Element != null)
                Element.PropertyChanged -= SendElementPropertyChanged;
            base.Dispose(disposing);
        }

        private void SendElementPropertyChanged(object sender, PropertyChangedEventArgs e) => OnElementPropertyChanged(sender, e);
    }

    /// <summary>The renderer of an element that no ExportRenderer names.</summary>
    public class DefaultRenderer : VisualElementRenderer<VisualElement>
    {
        public DefaultRenderer(Context context) : base(context)
        {
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context)
        {
        }

        public TNativeView Control { get; private set; }

        internal override AView EffectControl => Control;

        protected virtual TNativeView CreateNativeControl() => default(TNativeView);

        protected void SetNativeControl(TNativeView control)
        {
            if (Control != null)
                RemoveView(Control);
            Control = control;
            if (control != null)
                AddView(control);
        }
    }

    /// <summary>
    /// Xamarin.Forms' FrameRenderer applies the frame's background, border, corner radius and
    /// shadow and follows their changes. This one does nothing beyond the base's element and effect
    /// tracking.
    /// </summary>
    public class FrameRenderer : VisualElementRenderer<Frame>
    {
        public FrameRenderer(Context context) : base(context)
        {
        }
    }

    /// <summary>A SearchView whose text field follows SearchBar.Text, and whose typed text reaches it.</summary>
    public class SearchBarRenderer : ViewRenderer<SearchBar, SearchView>
    {
        public SearchBarRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<SearchBar> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null)
                return;
            if (Control == null)
            {
                var view = new SearchView(Context);
                view.QueryField.TextChanged += (sender, args) => Element?.SetValueFromRenderer(SearchBar.TextProperty, view.QueryField.Text);
                SetNativeControl(view);
            }
            Control.QueryField.Text = e.NewElement.Text;
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Only Text is followed. Xamarin.Forms' search bar renderer also applies the
            // placeholder, colours, font and keyboard of the search bar.
            if (e.PropertyName == SearchBar.TextProperty.PropertyName)
                Control.QueryField.Text = Element.Text;
        }
    }

    /// <summary>A native switch whose state follows Switch.IsToggled, and whose taps reach it.</summary>
    public class SwitchRenderer : ViewRenderer<Switch, ASwitch>
    {
        public SwitchRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Switch> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null)
                return;
            if (Control == null)
            {
                var view = new ASwitch(Context);
                view.CheckedChange += (sender, args) => Element?.SetValueFromRenderer(Switch.IsToggledProperty, view.Checked);
                SetNativeControl(view);
            }
            Control.Checked = e.NewElement.IsToggled;
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Only IsToggled is followed. Xamarin.Forms' switch renderer also applies the switch's
            // OnColor and ThumbColor.
            if (e.PropertyName == Switch.IsToggledProperty.PropertyName)
                Control.Checked = Element.IsToggled;
        }
    }

    public abstract class PlatformEffect : PlatformEffect<ViewGroup, AView>
    {
    }

    public static class ColorExtensions
    {
        public static AColor ToAndroid(this Color self)
        {
            return new AColor((int)(255 * self.R), (int)(255 * self.G), (int)(255 * self.B), (int)(255 * self.A));
        }
    }

    public static class FontExtensions
    {
        public static Typeface ToTypeface(this Font self)
        {
            var style = ((self.FontAttributes & FontAttributes.Bold) != 0 ? TypefaceStyle.Bold : TypefaceStyle.Normal)
                | ((self.FontAttributes & FontAttributes.Italic) != 0 ? TypefaceStyle.Italic : TypefaceStyle.Normal);
            return Typeface.Create(self.FontFamily, style);
        }
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    public abstract class ViewRenderer<TView, TNativeView> : Xamarin.Forms.Platform.Android.ViewRenderer<TView, TNativeView> where TView : View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context)
        {
        }
    }
}
