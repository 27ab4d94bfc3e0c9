// Stand-in for the Windows Phone toolkit (Microsoft.Phone.Controls.Toolkit): gestures and the list picker.
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Microsoft.Phone.Controls
{
    /// <summary>
    /// Unlike the toolkit, whose drag delta events report how far the finger moved, this stub's
    /// DragDelta arguments carry no values; only DragCompleted gets a horizontal change.
    /// </summary>
    public static class GestureService
    {
        internal static readonly ConditionalWeakTable<UIElement, GestureListener> Listeners = new ConditionalWeakTable<UIElement, GestureListener>();

        public static void SetGestureListener(UIElement element, GestureListener value) => Listeners.AddOrUpdate(element, value);
    }

    public class GestureListener
    {
        public event EventHandler<DragStartedGestureEventArgs> DragStarted;

        public event EventHandler<DragDeltaGestureEventArgs> DragDelta;

        public event EventHandler<DragCompletedGestureEventArgs> DragCompleted;

        /// <summary>
        /// A horizontal drag on the element: started, one delta, completed.
        /// </summary>
        internal void Drag(UIElement element, double horizontalChange)
        {
            DragStarted?.Invoke(element, new DragStartedGestureEventArgs());
            DragDelta?.Invoke(element, new DragDeltaGestureEventArgs());
            DragCompleted?.Invoke(element, new DragCompletedGestureEventArgs { Direction = Orientation.Horizontal, HorizontalChange = horizontalChange });
        }
    }

    public class DragStartedGestureEventArgs : EventArgs
    {
    }

    public class DragDeltaGestureEventArgs : EventArgs
    {
    }

    public class DragCompletedGestureEventArgs : EventArgs
    {
        public Orientation Direction { get; internal set; }

        public double HorizontalChange { get; internal set; }
    }

    [ContentProperty("Items")]
    public class ListPicker : FrameworkElement
    {
        private int selectedIndex = -1;

        public List<object> Items { get; } = new List<object>();

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (selectedIndex == value)
                {
                    return;
                }
                selectedIndex = value;
                // The SelectionChangedEventArgs here is built with no added or removed items,
                // unlike Silverlight's, which carries both lists.
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
            }
        }

        public event SelectionChangedEventHandler SelectionChanged;
    }
}
