// Stand-in for Silverlight for Windows Phone 7.1: System.Windows.Media colours, brushes, images and transforms.
using System.Windows.Controls;

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color { A = a, R = r, G = g, B = b };

        public override string ToString() => $"#{A:X2}{R:X2}{G:X2}{B:X2}";
    }

    public static class Colors
    {
        public static Color Transparent => Color.FromArgb(0x00, 0xFF, 0xFF, 0xFF);
        public static Color Orange => Color.FromArgb(0xFF, 0xFF, 0xA5, 0x00);
        public static Color Purple => Color.FromArgb(0xFF, 0x80, 0x00, 0x80);
    }

    public abstract class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }

    public abstract class ImageSource
    {
    }

    public abstract class Transform
    {
    }

    public class CompositeTransform : Transform
    {
        public double TranslateX { get; set; }
    }

    /// <summary>
    /// Walks the element tree: a panel's children and a content control's content.
    /// </summary>
    internal static class VisualTreeHelper
    {
        /// <summary>
        /// The children here are the logical ones: a panel's children, or a content control's
        /// UIElement content, with no template parts between. Every other element, Border included,
        /// is a leaf, unlike Silverlight's visual tree.
        /// </summary>
        internal static IEnumerable<UIElement> Children(UIElement element) => element switch
        {
            Panel panel => panel.Children,
            ContentControl control when control.Content is UIElement content => new[] { content },
            _ => Enumerable.Empty<UIElement>()
        };

        internal static IEnumerable<UIElement> Descendants(UIElement element) =>
            Children(element).SelectMany(child => Descendants(child).Prepend(child));
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; set; }
    }
}
