// Stand-in for the phone itself: it starts the app as the phone does, takes the user's actions and shows the
// screen as indented text, one line for each visible element that shows something.
using System.Globalization;
using System.IO.IsolatedStorage;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using ImageTools.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using SmartMad.Ads.WindowsPhone7.WPF;

namespace WindowsPhone.Device
{
    public class Phone
    {
        private readonly PhoneApplicationFrame frame;

        /// <summary>
        /// The phone shows the app's root frame.
        /// </summary>
        public Phone(PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public PhoneApplicationPage Page => (PhoneApplicationPage)frame.Content;

        /// <summary>
        /// Raises Launching and navigates to the NavigationPage of the app's WMAppManifest.xml.
        /// </summary>
        public void Launch()
        {
            PhoneApplicationService.Current.RaiseLaunching();
            var manifest = XElement.Load(Path.Combine(AppContext.BaseDirectory, "WMAppManifest.xml"));
            var start = manifest.Descendants().First(e => e.Name.LocalName == "DefaultTask").Attribute("NavigationPage").Value;
            frame.Navigate(new Uri("/" + start, UriKind.Relative));
        }

        /// <summary>
        /// Raises Closing and saves the application settings to the isolated store.
        /// </summary>
        public void Close()
        {
            PhoneApplicationService.Current.RaiseClosing();
            IsolatedStorageSettings.ApplicationSettings.Save();
        }

        /// <summary>
        /// One action: tap NAME-or-TEXT, type NAME TEXT, pick NAME INDEX, swipe left|right,
        /// rotate landscape|portrait, back, open URI. Returns false when back leaves the first page,
        /// which closes the app.
        /// </summary>
        public bool Do(string action)
        {
            var words = action.Trim().Split(' ', 2);
            var rest = words.Length > 1 ? words[1].Trim() : string.Empty;
            var args = rest.Split(' ', 2);
            switch (words[0])
            {
                case "tap":
                    var target = Find(rest);
                    if (target is ButtonBase button)
                    {
                        button.OnClick();
                    }
                    else if (target is AdView ad)
                    {
                        ad.Tap();
                    }
                    else
                    {
                        Console.WriteLine("(nothing to tap: " + rest + ")");
                    }
                    return true;
                case "type" when Find(args[0]) is TextBox box:
                    box.Text = args.Length > 1 ? args[1] : string.Empty;
                    return true;
                case "pick" when Find(args[0]) is ListPicker picker && args.Length > 1:
                    picker.SelectedIndex = int.Parse(args[1], CultureInfo.InvariantCulture);
                    return true;
                case "swipe" when rest == "left" || rest == "right":
                    foreach (var element in Shown(Page).Prepend(Page))
                    {
                        if (GestureService.Listeners.TryGetValue(element, out var listener))
                        {
                            listener.Drag(element, rest == "left" ? -200 : 200);
                            break;
                        }
                    }
                    return true;
                case "rotate" when rest == "landscape" || rest == "portrait":
                    var orientation = rest == "landscape" ? PageOrientation.LandscapeLeft : PageOrientation.PortraitUp;
                    Page.Orientation = orientation;
                    Page.OnOrientationChanged(new OrientationChangedEventArgs(orientation));
                    return true;
                case "back":
                    if (!frame.CanGoBack)
                    {
                        return false;
                    }
                    frame.GoBack();
                    return true;
                case "open":
                    frame.Navigate(new Uri(rest, UriKind.Relative));
                    return true;
                default:
                    Console.WriteLine("(unknown action: " + action + ")");
                    return true;
            }
        }

        /// <summary>
        /// The current page as text. A collapsed element and its insides are left out, and so are the
        /// insides of a fully transparent one; a user control that holds no other fits on one line.
        /// </summary>
        public string Screen()
        {
            var screen = new StringBuilder();
            Print(screen, Page, 0);
            return screen.ToString();
        }

        private void Print(StringBuilder screen, UIElement element, int depth)
        {
            var line = Describe(element);
            var inside = element.Opacity == 0 ? Enumerable.Empty<UIElement>() : VisualTreeHelper.Children(element);
            if (element != Page && element is UserControl && !Shown(element).Any(e => e is UserControl))
            {
                line = string.Join(" | ", Shown(element).Select(Describe).Prepend(line).Where(part => part != null));
                inside = Enumerable.Empty<UIElement>();
            }
            if (line != null)
            {
                screen.Append(' ', depth * 2).AppendLine(line);
                depth++;
            }
            foreach (var child in inside.Where(e => e.Visibility == Visibility.Visible))
            {
                Print(screen, child, depth);
            }
        }

        /// <summary>
        /// The element's name or type and what it shows; null for a panel or unnamed element that shows nothing.
        /// </summary>
        private static string Describe(UIElement element)
        {
            var parts = new List<string>();
            switch (element)
            {
                case TextBlock text when text.Text.Length > 0:
                    parts.Add("\"" + text.Text + "\"");
                    break;
                case TextBox box:
                    parts.Add("[" + box.Text + "]");
                    break;
                case ToggleButton toggle:
                    parts.Add((toggle.IsChecked == true ? "(x) " : "( ) ") + toggle.Content);
                    break;
                case ContentControl control when control.Content is string content:
                    parts.Add("<" + content + ">");
                    break;
                case ListPicker picker when picker.SelectedIndex >= 0:
                    parts.Add("picked " + picker.Items[picker.SelectedIndex]);
                    break;
                case Image image when image.Source is BitmapImage bitmap:
                    parts.Add(AppPath(bitmap.UriSource));
                    break;
                case AnimatedImage gif when gif.Source != null:
                    parts.Add(AppPath(gif.Source.UriSource));
                    break;
                case Panel panel when panel.Background is SolidColorBrush brush:
                    parts.Add("bg " + brush.Color);
                    break;
            }
            if (element is TextBlock { FontSize: > 0 } font)
            {
                parts.Add("font " + font.FontSize.ToString(CultureInfo.InvariantCulture));
            }
            if (element is FrameworkElement { Height: >= 0 } sized)
            {
                parts.Add("h " + sized.Height.ToString(CultureInfo.InvariantCulture));
            }
            if (element.Opacity != 1)
            {
                parts.Add("opacity " + element.Opacity.ToString(CultureInfo.InvariantCulture));
            }
            var name = (element as FrameworkElement)?.Name;
            if (parts.Count == 0 && (name == null || element is Panel) && !(element is UserControl))
            {
                return null;
            }
            return string.Join(" ", parts.Prepend(name ?? element.GetType().Name));
        }

        /// <summary>
        /// An image URI as the path in the app's package that it resolves to.
        /// </summary>
        private static string AppPath(Uri uri) => new Uri(new Uri("http://phone/"), uri).AbsolutePath;

        /// <summary>
        /// The visible elements inside this one, outside collapsed ones.
        /// </summary>
        private static IEnumerable<UIElement> Shown(UIElement element) =>
            VisualTreeHelper.Children(element).Where(e => e.Visibility == Visibility.Visible).SelectMany(e => Shown(e).Prepend(e));

        /// <summary>
        /// The visible element of that name, content or text, a button or an ad first.
        /// </summary>
        private UIElement Find(string nameOrText)
        {
            var found = Shown(Page).Where(e => e is FrameworkElement f && f.Name == nameOrText
                || e is ContentControl { Content: string content } && content == nameOrText
                || e is TextBlock text && text.Text == nameOrText).ToList();
            return found.FirstOrDefault(e => e is ButtonBase || e is AdView) ?? found.FirstOrDefault();
        }
    }
}
