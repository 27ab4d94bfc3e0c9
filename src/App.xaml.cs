/*
 * Sets up the phone application: it hooks the global exception handler, builds the root frame but
 * shows it only once the first navigation completes, and keeps an OpenXLive game session for the
 * app's lifetime. On launch a session is created and opened asynchronously only when none is
 * current, and on closing the current session is closed. In debug runs it turns on the frame-rate
 * counter and disables idle detection, and failed navigations or unhandled exceptions break into
 * the debugger.
 */
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using OpenXLive;
using OpenXLive.Features;

namespace HolidayCalender
{
    public partial class App : Application
    {
        /// <summary>
        /// 提供对电话应用程序的根框架的轻松访问。
        /// </summary>
        /// <returns>电话应用程序的根框架。</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public App()
        {
            // 全局处理未捕获的异常。
            UnhandledException += Application_UnhandledException;

            // 标准 Silverlight 初始化
            InitializeComponent();

            // 特定于电话的初始化
            InitializePhoneApplication();

            // 显示当前资源上下文的图形分析信息。
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // 显示当前帧速率计数器
                Application.Current.Host.Settings.EnableFrameRateCounter = true;

                // 禁用应用程序空闲检测模式。
                // 注释: 在调试时，如果启用该属性，为了使应用程序正常工作将导致非标准资源的使用。
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }

        }

        // 应用程序启动时(例如，从“开始”菜单启动)执行的代码
        // 此代码在重新激活应用程序时不执行
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
         // Only a fresh launch with no current session opens one, so a second session is never
         // created here.
         if(XLiveGameManager.CurrentSession==null)
         {
            GameSession session = XLiveGameManager.CreateSession("YOUR_OPENXLIVE_GAME_KEY");
            // The completion handler is attached before Open so the asynchronous result can't be
            // missed.
            session.CreateSessionCompleted += new AsyncEventHandler(session_CreateSessionCompleted);
            session.Open();
            return;
         }
       }

        void session_CreateSessionCompleted(object sender, AsyncEventArgs e)
        {
            if(e.Result.RetureValue)
            {
                var session=sender as GameSession;
            }
        }

        // 应用程序激活(被置于前台)时执行的代码
        // 此代码在首次启动应用程序时不执行
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        // 应用程序停用(发送到后台)时执行的代码
        // 此代码在应用程序关闭时不执行
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {           
        }

        // 应用程序关闭(例如，用户点击“后退”)时执行的代码
        // 此代码在应用程序停用时不执行
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
           // The null check keeps closing from failing when no session is current.
           if(XLiveGameManager.CurrentSession!=null)
           {
               XLiveGameManager.CurrentSession.Close();            
           }
        }

        // 导航到失败时执行的代码
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // Outside the debugger nothing happens here, and e.Handled stays false.
            if (Debugger.IsAttached)
            {
                // 导航已失败；强行进入调试器
                Debugger.Break();
            }
        }

        // 出现未处理的异常时执行的代码
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // e.Handled is never set, so outside the debugger the exception keeps its default
            // unhandled outcome.
            if (Debugger.IsAttached)
            {
                // 出现未处理的异常；强行进入调试器
                Debugger.Break();
            }
        }

        #region 电话应用程序初始化

        // 避免双重初始化
        private bool phoneApplicationInitialized = false;

        // 请勿向此方法中添加任何其他代码
        private void InitializePhoneApplication()
        {
            // This guard and the flag set at the end make the setup run once even if the method is
            // called twice.
            if (phoneApplicationInitialized)
                return;

            // 创建框架但先不将它设置为 RootVisual；这允许初始
            // 屏幕保持活动状态，直到准备呈现应用程序。
            RootFrame = new PhoneApplicationFrame();
            // The first Navigated event shows the frame and then detaches this handler, so later
            // navigations skip it.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // 处理导航故障
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // 确保我们不会再次初始化
            phoneApplicationInitialized = true;
        }

        // 不要向此方法中添加任何其他代码
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // 将 RootVisual 设置为 Frame，以允许将该应用程序呈示出来。
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // 取消导航事件的处理
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }
        #endregion
    }
}
