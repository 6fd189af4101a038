// Stand-in for FFImageLoading.Svg.Forms' SvgCachedImage: a CachedImage for SVG sources, which keeps
// its source like its base; nothing is drawn.
using FFImageLoading.Forms;

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : CachedImage
    {
    }
}
