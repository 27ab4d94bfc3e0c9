// Stand-in for Silverlight for Windows Phone 7.1: System.Windows elements, with no rendering or layout.
using System.Windows.Media;

namespace System.Windows
{
    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public class UIElement
    {
        public Visibility Visibility { get; set; }

        public double Opacity { get; set; } = 1;

        public Transform RenderTransform { get; set; }
    }

    public class FrameworkElement : UIElement
    {
        internal Dictionary<string, object> NameScope;

        public string Name { get; set; }

        public double Height { get; set; } = double.NaN;

        public FrameworkElement Parent { get; internal set; }

        public event RoutedEventHandler Loaded;

        public event RoutedEventHandler Unloaded;

        /// <summary>
        /// Looks the name up in the name scope of the XAML that this element belongs to.
        /// </summary>
        public object FindName(string name)
        {
            for (var element = this; element != null; element = element.Parent)
            {
                if (element.NameScope != null)
                {
                    return element.NameScope.GetValueOrDefault(name);
                }
            }
            return null;
        }

        internal void RaiseLoaded() => Loaded?.Invoke(this, new RoutedEventArgs());

        internal void RaiseUnloaded() => Unloaded?.Invoke(this, new RoutedEventArgs());
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class DataTemplate
    {
    }

    /// <summary>
    /// A Storyboard target path: "(Owner.Property)" steps in brackets, or plain property names.
    /// </summary>
    public class PropertyPath
    {
        public PropertyPath(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }

    /// <summary>
    /// An animation's length; Storyboard.Begin applies its end values at once, so it is only kept.
    /// </summary>
    public struct Duration
    {
        private readonly TimeSpan timeSpan;

        public Duration(TimeSpan timeSpan)
        {
            this.timeSpan = timeSpan;
        }

        public static implicit operator Duration(TimeSpan timeSpan) => new Duration(timeSpan);
    }
}
