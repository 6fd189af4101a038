// Stand-in for Plugin.Badge.Abstractions (TabBadge, BadgePosition): the badge attached properties
// of a tab page, only stored; the Android BadgeView that draws them is in the Android stand-in.
using Xamarin.Forms;

namespace Plugin.Badge.Abstractions
{
    public enum BadgePosition
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    public static class TabBadge
    {
        public static readonly BindableProperty BadgeTextProperty =
            BindableProperty.CreateAttached("BadgeText", typeof(string), typeof(TabBadge), default(string));

        public static readonly BindableProperty BadgeColorProperty =
            BindableProperty.CreateAttached("BadgeColor", typeof(Color), typeof(TabBadge), Color.Default);

        public static readonly BindableProperty BadgeTextColorProperty =
            BindableProperty.CreateAttached("BadgeTextColor", typeof(Color), typeof(TabBadge), Color.Default);

        public static readonly BindableProperty BadgeFontProperty =
            BindableProperty.CreateAttached("BadgeFont", typeof(Font), typeof(TabBadge), Font.Default);

        public static readonly BindableProperty BadgePositionProperty =
            BindableProperty.CreateAttached("BadgePosition", typeof(BadgePosition), typeof(TabBadge), BadgePosition.TopRight);

        public static readonly BindableProperty BadgeMarginProperty =
            BindableProperty.CreateAttached("BadgeMargin", typeof(Thickness), typeof(TabBadge), default(Thickness));

        public static string GetBadgeText(BindableObject view) => (string)view.GetValue(BadgeTextProperty);

        public static void SetBadgeText(BindableObject view, string value) => view.SetValue(BadgeTextProperty, value);

        public static Color GetBadgeColor(BindableObject view) => (Color)view.GetValue(BadgeColorProperty);

        public static void SetBadgeColor(BindableObject view, Color value) => view.SetValue(BadgeColorProperty, value);

        public static Color GetBadgeTextColor(BindableObject view) => (Color)view.GetValue(BadgeTextColorProperty);

        public static void SetBadgeTextColor(BindableObject view, Color value) => view.SetValue(BadgeTextColorProperty, value);

        /// <summary>
        /// BadgeFont, BadgePosition and BadgeMargin have getters only here; the plugin also has
        /// SetBadgeFont, SetBadgePosition and SetBadgeMargin, so here they are set through
        /// SetValue.
        /// </summary>
        public static Font GetBadgeFont(BindableObject view) => (Font)view.GetValue(BadgeFontProperty);

        public static BadgePosition GetBadgePosition(BindableObject view) => (BadgePosition)view.GetValue(BadgePositionProperty);

        public static Thickness GetBadgeMargin(BindableObject view) => (Thickness)view.GetValue(BadgeMarginProperty);
    }
}
