/*
 * Defines attached tooltip properties that any view can carry, of which only HasTooltip reacts to
 * change here: turning it on attaches one routing effect to the view, and turning it off detaches
 * it. Title, Body, Position and the two colours are only stored on the view, with defaults of
 * empty text, Bottom, a black background and white text. The Get and Set pairs give code and XAML
 * access to each property.
 */
using System.Linq;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Effects
{
    /// <summary>
    /// Attached properties of a tooltip. Setting HasTooltip to true adds the routing effect that the
    /// platform resolves as "Alteza.Mobile.TooltipEffect" and that shows the tip when it attaches;
    /// setting it to false removes it.
    /// </summary>
    public static class TooltipEffect
    {
        /// <summary>
        /// Because the default is false, the callback first runs when a view sets true, and setting
        /// false on a view that never had true changes nothing.
        /// </summary>
        public static readonly BindableProperty HasTooltipProperty =
            BindableProperty.CreateAttached("HasTooltip", typeof(bool), typeof(TooltipEffect), false, propertyChanged: OnHasTooltipChanged);

        public static readonly BindableProperty TitleProperty =
            BindableProperty.CreateAttached("Title", typeof(string), typeof(TooltipEffect), string.Empty);

        public static readonly BindableProperty BodyProperty =
            BindableProperty.CreateAttached("Body", typeof(string), typeof(TooltipEffect), string.Empty);

        public static readonly BindableProperty PositionProperty =
            BindableProperty.CreateAttached("Position", typeof(TooltipPosition), typeof(TooltipEffect), TooltipPosition.Bottom);

        public static readonly BindableProperty BackgroundColorProperty =
            BindableProperty.CreateAttached("BackgroundColor", typeof(Color), typeof(TooltipEffect), Color.Black);

        public static readonly BindableProperty TextColorProperty =
            BindableProperty.CreateAttached("TextColor", typeof(Color), typeof(TooltipEffect), Color.White);

        public static bool GetHasTooltip(BindableObject view) => (bool)view.GetValue(HasTooltipProperty);

        public static void SetHasTooltip(BindableObject view, bool value) => view.SetValue(HasTooltipProperty, value);

        public static string GetTitle(BindableObject view) => (string)view.GetValue(TitleProperty);

        public static void SetTitle(BindableObject view, string value) => view.SetValue(TitleProperty, value);

        public static string GetBody(BindableObject view) => (string)view.GetValue(BodyProperty);

        public static void SetBody(BindableObject view, string value) => view.SetValue(BodyProperty, value);

        public static TooltipPosition GetPosition(BindableObject view) => (TooltipPosition)view.GetValue(PositionProperty);

        public static void SetPosition(BindableObject view, TooltipPosition value) => view.SetValue(PositionProperty, value);

        public static Color GetBackgroundColor(BindableObject view) => (Color)view.GetValue(BackgroundColorProperty);

        public static void SetBackgroundColor(BindableObject view, Color value) => view.SetValue(BackgroundColorProperty, value);

        public static Color GetTextColor(BindableObject view) => (Color)view.GetValue(TextColorProperty);

        public static void SetTextColor(BindableObject view, Color value) => view.SetValue(TextColorProperty, value);

        static void OnHasTooltipChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Only a View has an Effects list; other bindables keep the value but get no effect.
            if (!(bindable is View view))
            {
                return;
            }

            // The lookup keeps at most one of these effects on a view and finds the instance to
            // remove.
            var effect = view.Effects.FirstOrDefault(e => e is ControlTooltipEffect);
            if ((bool)newValue && effect == null)
            {
                view.Effects.Add(new ControlTooltipEffect());
            }
            else if (!(bool)newValue && effect != null)
            {
                view.Effects.Remove(effect);
            }
        }

        /// <summary>
        /// Private, so OnHasTooltipChanged is the only place that creates one, and the type check
        /// there matches only effects added by this class.
        /// </summary>
        class ControlTooltipEffect : RoutingEffect
        {
            public ControlTooltipEffect() : base("Alteza.Mobile.TooltipEffect")
            {
            }
        }
    }
}
