/*
 * Registered as the renderer for Xamarin.Forms SearchBar. It gives the native search view a
 * rounded white background and, unless the cancel button color is Transparent, a custom close
 * icon. It also moves the caret of a read-only search bar back to the start whenever its text
 * changes.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Alteza.Mobile.Droid;
using Alteza.Mobile.Droid.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(SearchBar), typeof(ExtendedSearchBarRenderer))]
namespace Alteza.Mobile.Droid.Controls
{
    public class ExtendedSearchBarRenderer : SearchBarRenderer
    {
        public ExtendedSearchBarRenderer() : base(MainActivity.ActivityContext)
        { }


        protected override void OnElementChanged(ElementChangedEventArgs<SearchBar> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                // The 30-pixel stroke is the same white as the fill, so it widens the white area
                // rather than drawing a visible border. The 60-pixel radius rounds the corners.
                GradientDrawable gd = new GradientDrawable();
                gd.SetShape(ShapeType.Rectangle);
                gd.SetColor(Android.Graphics.Color.White);
                gd.SetStroke(30, Android.Graphics.Color.White);
                gd.SetCornerRadius(60f);
                Control.SetBackground(gd);

                if (e.NewElement.CancelButtonColor != Xamarin.Forms.Color.Transparent)
                {
                    // The close button belongs to the platform SearchView, so its id is looked up
                    // by resource name. If the lookup does not yield an ImageView, the icon is
                    // left as it is.
                    int imgCancelId = Control.Resources.GetIdentifier("android:id/search_close_btn", null, null);
                    if (Control.FindViewById(imgCancelId) as ImageView is ImageView img)
                        img.SetImageResource(Resource.Drawable.close_dark);
                }
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            var searchBar = (SearchBar)sender;
            if (e.PropertyName == "Text")
            {
                // Moving the selection to 0 puts the caret at the start, so a read-only bar shows
                // the beginning of long text.
                if (searchBar.IsReadOnly)
                {
                    int id = Control.Resources.GetIdentifier("android:id/search_src_text", null, null);
                    var searchview = Control.FindViewById(id) as EditText;
                    searchview.SetSelection(0);
                }
            }
        }
    }
}
