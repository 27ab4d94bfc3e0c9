// Stand-in for OpenXLive (OpenXLive, OpenXLive.Features): a game session opens and closes here; no key is
// checked and no server is called.
using OpenXLive.Features;

namespace OpenXLive
{
    public static class XLiveGameManager
    {
        public static GameSession CurrentSession { get; internal set; }

        public static GameSession CreateSession(string gameKey) => new GameSession();
    }

    public delegate void AsyncEventHandler(object sender, AsyncEventArgs e);

    public class AsyncEventArgs : EventArgs
    {
        public AsyncProcessResult Result { get; internal set; }
    }

    public class AsyncProcessResult
    {
        public bool RetureValue { get; internal set; }
    }
}

namespace OpenXLive.Features
{
    public class GameSession
    {
        public event AsyncEventHandler CreateSessionCompleted;

        /// <summary>
        /// Opens the session, makes it current and reports the result.
        /// </summary>
        public void Open()
        {
            XLiveGameManager.CurrentSession = this;
            CreateSessionCompleted?.Invoke(this, new AsyncEventArgs { Result = new AsyncProcessResult { RetureValue = true } });
        }

        public void Close()
        {
            if (XLiveGameManager.CurrentSession == this)
            {
                XLiveGameManager.CurrentSession = null;
            }
        }
    }
}
