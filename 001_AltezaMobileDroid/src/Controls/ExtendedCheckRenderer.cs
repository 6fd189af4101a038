/*
 * Renders a cross-platform ExtendedCheck as an Android ImageView. The view shows one of four
 * drawables, chosen by whether the check is set and whether it is styled as a radio button. The
 * image is set when the element changes and again each time Checked changes; other property
 * changes are not handled here.
 */
using Android.Widget;
using Alteza.Mobile.Cross.Controls;
using Alteza.Mobile.Droid;
using Alteza.Mobile.Droid.Controls;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(ExtendedCheck), typeof(ExtendedCheckRenderer))]
namespace Alteza.Mobile.Droid.Controls
{
    public class ExtendedCheckRenderer : ViewRenderer<ExtendedCheck, ImageView>
    {
        #region Constructor
        public ExtendedCheckRenderer() : base(MainActivity.ActivityContext){}
        #endregion
     
        #region Methods
        protected override void OnElementChanged(ElementChangedEventArgs<ExtendedCheck> e)
        {
            base.OnElementChanged(e);
            SetImage();
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == ExtendedCheck.CheckedProperty.PropertyName)
            {
                SetImage();
            }
        }

        /// <summary>
        /// Creates the ImageView on the first call, so OnElementChanged sets up the native control
        /// as a side effect. Checked picks the checked or unchecked pair, and IsRadioButton picks
        /// radio or box art within it. For example, Checked true with IsRadioButton false gives
        /// ic_checked.
        /// </summary>
        private void SetImage()
        {
            if (Control == null)
            {
                SetNativeControl(new ImageView(MainActivity.ActivityContext));
            }

            if(Element != null && Control != null)
            {
                if (Element.Checked)
                {
                    if (Element.IsRadioButton)
                        Control.SetImageResource(Resource.Drawable.ic_radio_checked);
                    else
                        Control.SetImageResource(Resource.Drawable.ic_checked);
                }
                else
                {
                    if (Element.IsRadioButton)
                        Control.SetImageResource(Resource.Drawable.ic_radio_unchecked);
                    else
                        Control.SetImageResource(Resource.Drawable.ic_unchecked);
                }
            }
        }
        #endregion
    }
}
