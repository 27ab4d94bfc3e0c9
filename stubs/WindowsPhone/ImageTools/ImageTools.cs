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
        private static readonly HashSet<Type> decoders = new HashSet<Type>();

        public static void AddDecoder<TDecoder>() => decoders.Add(typeof(TDecoder));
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
