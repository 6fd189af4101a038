/*
 * Copies tab badge settings from a Xamarin.Forms page onto an Android BadgeView, and searches
 * native view trees for a child of a given type. UpdateFromElement applies every TabBadge attached
 * value in one pass. UpdateFromPropertyChangedEvent applies only the single value named by a
 * change notification. The two share the same TabBadge getters and native setters, so a badge set
 * up by the first can be kept current by the second.
 */
using System.ComponentModel;
using Plugin.Badge.Abstractions;
using Plugin.Badge.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Widget;
using Android.Views;
using Orientation = Android.Widget.Orientation;
using LP = Android.Widget.LinearLayout.LayoutParams;

namespace Alteza.Mobile.Droid.Controls
{
    internal static class BadgeViewExtensions
    {
        /// <summary>
        /// Depth-first, pre-order search: each child is tested before its own children are
        /// searched, and the first match wins. For a parent holding [LinearLayout{TextView A},
        /// TextView B], searching for TextView returns A, because the LinearLayout is descended
        /// into before B is reached. A null or childless parent, or a tree with no match, yields
        /// null.
        /// </summary>
        public static T FindChildOfType<T>(this ViewGroup parent)
            where T : Android.Views.View
        {
            if (parent == null)
            {
                return null;
            }

            if (parent.ChildCount == 0)
            {
                return null;
            }

            for (var i = 0; i < parent.ChildCount; i++)
            {
                var child = parent.GetChildAt(i);

                if (child is T tChild)
                {
                    return tChild;
                }

                if (child is ViewGroup)
                {
                    var childOfChild = FindChildOfType<T>(child as ViewGroup);

                    if (childOfChild != null)
                    {
                        return childOfChild;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Text, margins and position are always written. Badge color, text color and font are
        /// written only when they differ from Default, so otherwise the badge keeps its native
        /// look. Margins arrive as doubles and are narrowed to float.
        /// </summary>
        public static void UpdateFromElement(this BadgeView badgeView, Page element)
        {
            var text = TabBadge.GetBadgeText(element);
            badgeView.Text = text;

            var badgeColor = TabBadge.GetBadgeColor(element);
            if (badgeColor != Color.Default)
            {
                badgeView.BadgeColor = badgeColor.ToAndroid();
            }

            var textColor = TabBadge.GetBadgeTextColor(element);
            if (textColor != Color.Default)
            {
                badgeView.TextColor = textColor.ToAndroid();
            }

            var font = TabBadge.GetBadgeFont(element);
            if (font != Font.Default)
            {
                badgeView.Typeface = font.ToTypeface();
            }

            var margin = TabBadge.GetBadgeMargin(element);
            badgeView.SetMargins((float)margin.Left, (float)margin.Top, (float)margin.Right, (float)margin.Bottom);

            // The cast maps by underlying number, so the TabBadge position values and
            // BadgePosition have to line up member for member.
            badgeView.Postion = (BadgePosition)TabBadge.GetBadgePosition(element);
        }

        /// <summary>
        /// Each event handles at most one property, the first branch whose name matches; unrelated
        /// names do nothing. Unlike UpdateFromElement, colors and font are applied here even when
        /// they are Default.
        /// </summary>
        public static void UpdateFromPropertyChangedEvent(this BadgeView badgeView, Element element, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == TabBadge.BadgeTextProperty.PropertyName)
            {
                badgeView.Text = TabBadge.GetBadgeText(element);
            }
            else if (e.PropertyName == TabBadge.BadgeColorProperty.PropertyName)
            {
                badgeView.BadgeColor = TabBadge.GetBadgeColor(element).ToAndroid();
            }
            else if (e.PropertyName == TabBadge.BadgeTextColorProperty.PropertyName)
            {
                badgeView.TextColor = TabBadge.GetBadgeTextColor(element).ToAndroid();
            }
            else if (e.PropertyName == TabBadge.BadgeFontProperty.PropertyName)
            {
                badgeView.Typeface = TabBadge.GetBadgeFont(element).ToTypeface();
            }
            else if (e.PropertyName == TabBadge.BadgePositionProperty.PropertyName)
            {
                badgeView.Postion = (BadgePosition)TabBadge.GetBadgePosition(element);
            }
            else if (e.PropertyName == TabBadge.BadgeMarginProperty.PropertyName)
            {
                var margin = TabBadge.GetBadgeMargin(element);
                badgeView.SetMargins((float)margin.Left, (float)margin.Top, (float)margin.Right, (float)margin.Bottom);
            }
        }
    }
}
