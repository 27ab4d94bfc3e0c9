// Stand-in for Silverlight for Windows Phone 7.1: System.Windows.Application, the app object the phone creates.
using System.Collections;
using System.Windows.Interop;
using System.Windows.Markup;

namespace System.Windows
{
    public class Application
    {
        public static Application Current { get; private set; }

        public Application()
        {
            Current = this;
        }

        public UIElement RootVisual { get; set; }

        public SilverlightHost Host { get; } = new SilverlightHost();

        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        /// <summary>
        /// Nothing raises this event here, unlike Silverlight, which raises it when the app's code
        /// leaves an exception unhandled.
        /// </summary>
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>
        /// Loads "/ASSEMBLY;component/PATH", the XAML embedded in that assembly, into the component.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            var assembly = AppDomain.CurrentDomain.GetAssemblies().First(a => a.GetName().Name == parts[0]);
            using var stream = assembly.GetManifestResourceStream(parts[1]);
            XamlLoader.Load(component, stream);
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}
