// Stand-in for ImageTools (ImageTools, ImageTools.IO, ImageTools.IO.Gif, ImageTools.Controls): images keep
// their source URI and are not decoded, so nothing is drawn.
using System.Windows;

namespace ImageTools
{
    public class ExtendedImage
    {
        public Uri UriSource { get; set; }
    }
}

namespace ImageTools.IO
{
    public static class Decoders
    {
        /// <summary>
        /// Images are not decoded here, so a registered decoder has nothing to do.
        /// </summary>
        public static void AddDecoder<TDecoder>()
        {
        }
    }
}

namespace ImageTools.IO.Gif
{
    public class GifDecoder
    {
    }
}

namespace ImageTools.Controls
{
    public class AnimatedImage : FrameworkElement
    {
        public ExtendedImage Source { get; set; }
    }
}
