// Stand-in for FFImageLoading.Forms' CachedImage: an image view that keeps its source. Nothing is
// downloaded, cached or drawn; the Android CachedImageRenderer is in the Android stand-in.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : View
    {
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(CachedImage), default(ImageSource));

        public ImageSource Source
        {
            get => (ImageSource)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }
    }
}
