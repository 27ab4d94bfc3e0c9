// Stand-in for the Windows Phone 7.1 SDK (Microsoft.Phone): the frame, pages, application service and
// the mail task, as the phone runs them.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Navigation;
using System.Xml.Linq;

namespace Microsoft.Phone.Controls
{
    public enum PageOrientation
    {
        Portrait,
        PortraitUp,
        PortraitDown,
        LandscapeLeft,
        LandscapeRight
    }

    public class OrientationChangedEventArgs : EventArgs
    {
        public OrientationChangedEventArgs(PageOrientation orientation)
        {
            Orientation = orientation;
        }

        public PageOrientation Orientation { get; }
    }

    public class PhoneApplicationPage : UserControl
    {
        public NavigationService NavigationService { get; internal set; }

        public PageOrientation Orientation { get; set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected internal virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }

        protected internal virtual void OnOrientationChanged(OrientationChangedEventArgs e)
        {
        }
    }

    /// <summary>
    /// Shows one page at a time and keeps the pages left behind on a back stack.
    /// </summary>
    public class PhoneApplicationFrame : ContentControl
    {
        private readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public bool CanGoBack => backStack.Count > 0;

        /// <summary>
        /// Creates the page of the XAML's x:Class in the app's assembly; an unknown URI raises NavigationFailed.
        /// </summary>
        public bool Navigate(Uri source)
        {
            var assembly = Application.Current.GetType().Assembly;
            // A URI with a query string names no resource here and fails. Windows Phone instead
            // strips the query and hands it to the page's NavigationContext.
            using var xaml = assembly.GetManifestResourceStream(source.OriginalString.TrimStart('/'));
            if (xaml == null)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
                return false;
            }
            var page = (PhoneApplicationPage)Activator.CreateInstance(assembly.GetType((string)XElement.Load(xaml).Attribute(XamlLoader.X + "Class")));
            if (Content is PhoneApplicationPage current)
            {
                Leave(current);
                backStack.Push(current);
            }
            Show(page);
            return true;
        }

        public void GoBack()
        {
            var page = backStack.Pop();
            Leave((PhoneApplicationPage)Content);
            Show(page);
        }

        private static void Leave(PhoneApplicationPage page)
        {
            page.OnNavigatedFrom(new NavigationEventArgs());
            page.RaiseUnloaded();
        }

        private void Show(PhoneApplicationPage page)
        {
            var e = new NavigationEventArgs();
            page.NavigationService = new NavigationService(this);
            Content = page;
            Navigated?.Invoke(this, e);
            page.OnNavigatedTo(e);
            page.RaiseLoaded();
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The app's lifetime events; App.xaml creates it, and the phone raises Launching and Closing.
    /// </summary>
    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ClosingEventArgs> Closing;

        /// <summary>
        /// Activated and Deactivated are never raised here, unlike Windows Phone, which raises them
        /// when the app is sent to the background and resumed.
        /// </summary>
        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;

        internal void RaiseLaunching() => Launching?.Invoke(this, new LaunchingEventArgs());

        internal void RaiseClosing() => Closing?.Invoke(this, new ClosingEventArgs());
    }
}

namespace Microsoft.Phone.Tasks
{
    /// <summary>
    /// The phone's mail composer: Show prints the mail it opens.
    /// </summary>
    public class EmailComposeTask
    {
        public string To { get; set; }

        public string Subject { get; set; }

        public void Show()
        {
            Console.WriteLine("[mail] To: " + To + " Subject: " + Subject);
        }
    }
}
