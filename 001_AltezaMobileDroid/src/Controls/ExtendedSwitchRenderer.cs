using Android.OS;
using Alteza.Mobile.Droid.Controls;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Switch), typeof(ExtendedSwitchRenderer))]
namespace Alteza.Mobile.Droid.Controls
{
    /// <summary>
    /// Renderer registered for every Xamarin.Forms Switch in the app; tints the thumb by on/off
    /// state.
    /// </summary>
    public class ExtendedSwitchRenderer : SwitchRenderer
    {
        private Android.Graphics.Color greyColor = new Android.Graphics.Color(215, 218, 220);
        private Android.Graphics.Color primaryColor = new Android.Graphics.Color(64, 128, 248); 

        public ExtendedSwitchRenderer() : base(MainActivity.ActivityContext)
        {
        }
        public void Toggle()
        {
            // Control is null until the native switch exists, and the tint is only applied above
            // JellyBean.
            if ((Control != null) && (Build.VERSION.SdkInt > BuildVersionCodes.JellyBean))
            {
                if (Element.IsToggled){
                    // Multiply blends the thumb's own colour with this one, so the result depends
                    // on the drawable's base colour.
                    if(Control.ThumbDrawable != null)
                       Control.ThumbDrawable.SetColorFilter(primaryColor, Android.Graphics.PorterDuff.Mode.Multiply);
                }
                else
                {
                    if (Control.ThumbDrawable != null)
                        Control.ThumbDrawable.SetColorFilter(greyColor, Android.Graphics.PorterDuff.Mode.Multiply);
                } 
            }
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Switch> e)
        {
            base.OnElementChanged(e);
            // Applies the tint for the initial state, before any toggle happens.
            Toggle();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Only IsToggled changes retint the thumb; other property changes leave it as is.
            if (e.PropertyName == Switch.IsToggledProperty.PropertyName)
            {
                Toggle();
            }
        }
    }
}
