// Stand-in for Silverlight for Windows Phone 7.1: the System.Windows.Controls elements the app's XAML and code use.
using System.Collections.ObjectModel;
using System.Windows.Markup;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public enum Orientation
    {
        Vertical,
        Horizontal
    }

    /// <summary>
    /// Children of a panel; an element added here gets the panel as its parent.
    /// </summary>
    public class UIElementCollection : Collection<UIElement>
    {
        private readonly FrameworkElement owner;

        internal UIElementCollection(FrameworkElement owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, UIElement item)
        {
            if (item is FrameworkElement element)
            {
                element.Parent = owner;
            }
            base.InsertItem(index, item);
        }
    }

    [ContentProperty("Children")]
    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; }

        public Brush Background { get; set; }
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    [ContentProperty("Content")]
    public class ContentControl : FrameworkElement
    {
        private object content;

        public object Content
        {
            get { return content; }
            set
            {
                content = value;
                if (value is FrameworkElement element)
                {
                    element.Parent = this;
                }
            }
        }
    }

    public class UserControl : ContentControl
    {
    }

    public class ScrollViewer : ContentControl
    {
    }

    public class Border : FrameworkElement
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = string.Empty;

        public double FontSize { get; set; } = double.NaN;
    }

    public class TextBox : FrameworkElement
    {
        private string text = string.Empty;

        public string Text
        {
            get { return text; }
            set
            {
                if (text == value)
                {
                    return;
                }
                text = value;
                TextChanged?.Invoke(this, new TextChangedEventArgs());
            }
        }

        public event TextChangedEventHandler TextChanged;
    }

    public class TextChangedEventArgs : RoutedEventArgs
    {
    }

    public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
    }

    public class Button : Primitives.ButtonBase
    {
    }

    public class RadioButton : Primitives.ToggleButton
    {
        public string GroupName { get; set; }

        /// <summary>
        /// Checking a radio button unchecks the others of its group on the same page.
        /// </summary>
        protected override void OnChecked()
        {
            FrameworkElement root = this;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            foreach (var other in VisualTreeHelper.Descendants(root).OfType<RadioButton>())
            {
                // Radio buttons with no GroupName are null on both sides here, so they uncheck
                // each other across the whole tree. Silverlight instead groups such buttons by
                // their shared parent.
                if (other != this && other.GroupName == GroupName)
                {
                    other.IsChecked = false;
                }
            }
            base.OnChecked();
        }

        /// <summary>
        /// A tap checks the radio button, then raises Click.
        /// </summary>
        internal override void OnClick()
        {
            IsChecked = true;
            base.OnClick();
        }
    }
}

namespace System.Windows.Controls.Primitives
{
    public class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;

        internal virtual void OnClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    /// <summary>
    /// A tap raises Click without toggling IsChecked here, unlike Silverlight, where clicking a
    /// toggle button switches its state first; only RadioButton sets IsChecked on a tap.
    /// </summary>
    public class ToggleButton : ButtonBase
    {
        private bool? isChecked = false;

        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                // Only a change to true raises anything here. Silverlight also raises Unchecked
                // and Indeterminate, which this class lacks.
                var turnsOn = value == true && isChecked != true;
                isChecked = value;
                if (turnsOn)
                {
                    OnChecked();
                }
            }
        }

        public event RoutedEventHandler Checked;

        protected virtual void OnChecked()
        {
            Checked?.Invoke(this, new RoutedEventArgs());
        }
    }
}

namespace System.Windows.Shapes
{
    public class Rectangle : FrameworkElement
    {
    }
}
