// Stand-in for Xamarin.Forms.PancakeView's PancakeView (1.x API): a ContentView that stores its
// corner radius, shadow and background gradient; nothing is drawn.
namespace Xamarin.Forms.PancakeView
{
    public class PancakeView : ContentView
    {
        public CornerRadius CornerRadius { get; set; }

        public bool HasShadow { get; set; }

        public Color BackgroundGradientStartColor { get; set; } = Color.Default;

        public Color BackgroundGradientEndColor { get; set; } = Color.Default;
    }
}
