// Stand-in for the SmartMad ad SDK (SmartMad.Ads.WindowsPhone7): no ad is fetched; a tap on the ad opens it
// full screen and returns.
using System.Windows;

namespace SmartMad.Ads.WindowsPhone7.WPF
{
    public class AdView : FrameworkElement
    {
        public static string ApplicationID { get; private set; }

        public static void SetApplicationID(string applicationId) => ApplicationID = applicationId;

        public event EventHandler<AdViewEventArgs> AdViewEvent;

        public event EventHandler<AdViewFullscreenEventArgs> AdViewFullscreenEvent;

        internal void Tap()
        {
            AdViewFullscreenEvent?.Invoke(this, new AdViewFullscreenEventArgs { fullscreen = true });
            AdViewFullscreenEvent?.Invoke(this, new AdViewFullscreenEventArgs { fullscreen = false });
        }
    }

    public class AdViewEventArgs : EventArgs
    {
    }

    public class AdViewFullscreenEventArgs : EventArgs
    {
        public bool fullscreen;
    }
}
