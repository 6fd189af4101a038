/*
 * Shows a tooltip built from the TooltipEffect title and body on the Xamarin.Forms view the effect
 * is attached to, and hides it when the view is clicked. The tooltip is created and shown as soon
 * as the effect is attached. It is anchored to the native control, or to the container when there
 * is no control. One ToolTipsManager per effect instance tracks the shown tooltip, so OnTap and
 * OnDetached can dismiss it by its anchor view. Position, background color and text color come
 * from the effect's attached properties.
 */
using Android.Views;
using Alteza.Mobile.Cross.Effects;
using AndroidX.Core.Text;
using Com.Tomergoldst.Tooltips;
using Xamarin.Forms.Platform.Android;
using ToolTip = Com.Tomergoldst.Tooltips.ToolTip;
using Color = Android.Graphics.Color;

[assembly: Xamarin.Forms.ResolutionGroupName("Alteza.Mobile")]
[assembly: Xamarin.Forms.ExportEffect(typeof(Alteza.Mobile.Droid.Effects.DroidTooltipEffect), "TooltipEffect")]
namespace Alteza.Mobile.Droid.Effects
{
    public class DroidTooltipEffect : PlatformEffect
    {
        #region Implementation
        private ToolTip toolTipView;
        /// <summary>
        /// Created in the constructor and kept for the effect's lifetime, so showing and dismissing
        /// go through the same manager.
        /// </summary>
        private readonly ToolTipsManager _toolTipsManager;
        private readonly ToolTipsManager.ITipListener listener;

        public DroidTooltipEffect()
        {
            listener = new TipListener();
            _toolTipsManager = new ToolTipsManager(listener);
        }

        /// <summary>
        /// A click on the anchor dismisses the tooltip the manager holds for it. Nothing here shows
        /// the tooltip again afterwards.
        /// </summary>
        void OnTap(object sender, System.EventArgs e)
        {
            var control = Control ?? Container;
            _toolTipsManager.FindAndDismiss(control);
        }

        protected override void OnAttached()
        {
            var control = Control ?? Container;
            control.Click += OnTap;
            CreateTooltip();
        }

        /// <summary>
        /// Unhooks the click handler added in OnAttached and dismisses the tooltip, so it does not
        /// stay on screen after the effect is removed.
        /// </summary>
        protected override void OnDetached()
        {
            var control = Control ?? Container;
            control.Click -= OnTap;
            _toolTipsManager.FindAndDismiss(control);
        }

        private void CreateTooltip()
        {
            var control = Control ?? Container;

            var title = TooltipEffect.GetTitle(Element);
            var body = TooltipEffect.GetBody(Element);
            // Title and body are wrapped in HTML and parsed into styled text, with the title as an
            // h2 heading. They are inserted as they are, so any markup they contain is parsed as
            // well.
            var text = HtmlCompat.FromHtml($"<div><h2>{title}</h2></div><div><label>{body}</label></div>", HtmlCompat.FromHtmlSeparatorLineBreakDiv);

            // Nothing is built or shown when the parsed text is empty.
            if (!string.IsNullOrEmpty(text.ToString()))
            {
                ToolTip.Builder builder;
                var rootView = control.RootView as ViewGroup;
                // Top, Left and Right each pass their own constant to the builder; every other
                // position value takes the default case.
                switch (TooltipEffect.GetPosition(Element))
                {
                    case TooltipPosition.Top:
                        builder = new ToolTip.Builder(control.Context, control, rootView, text, 0);
                        break;
                    case TooltipPosition.Left:
                        builder = new ToolTip.Builder(control.Context, control, rootView, text, 3);
                        break;
                    case TooltipPosition.Right:
                        builder = new ToolTip.Builder(control.Context, control, rootView, text, 4);
                        break;
                    default:
                        builder = new ToolTip.Builder(control.Context, control, rootView, text, 1);
                        break;
                }
                builder.SetAlign(1);
                builder.SetBackgroundColor(TooltipEffect.GetBackgroundColor(Element).ToAndroid());
                builder.SetTextColor(TooltipEffect.GetTextColor(Element).ToAndroid());
                toolTipView = builder.Build();
                _toolTipsManager?.Show(toolTipView);
            }
        }

        public void OnTipDismissed(View view, int anchorViewId, bool byUser)
        {
            if (view == null)
            {
                throw new System.ArgumentNullException(nameof(view));
            }

            int entryId = anchorViewId;
            int controlId = Control.Id;
        }

        /// <summary>
        /// Listener handed to the manager in the constructor; its dismissal callback takes no
        /// action.
        /// </summary>
        private class TipListener : Java.Lang.Object, ToolTipsManager.ITipListener
        {
            public void OnTipDismissed(View p0, int p1, bool p2)
            {

            }
        }
        #endregion
    }
}
