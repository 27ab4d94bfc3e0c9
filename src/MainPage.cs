/*
 * Drives the calendar's main page. It loads saved settings on navigation, fills the today label, a
 * holiday countdown line and the current month grid once on first load, and writes the settings
 * back when the page unloads. The static mMainPage points at the live instance, so the day and
 * week controls can read mCurrentDate and mSettingsInfo while they draw; this means the settings
 * must be in place before any month is drawn. Horizontal swipes move mCurrentDate by one month and
 * animate two month views past each other. Orientation changes switch between a full portrait
 * layout and a compact landscape one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using HolidayCalender.Pages;
using HolidayCalender.Classes;

namespace HolidayCalender
{
    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// Guards the one-time setup in MainPage_Loaded, which may fire more than once, so a later
        /// Loaded keeps the month being viewed.
        /// </summary>
        private bool HasLoaded = false;
        /// <summary>
        /// Loaded in OnNavigatedTo and saved in MainPage_Unloaded; WeekPage passes its ImageInfos
        /// to each day cell as it draws.
        /// </summary>
        internal SettingsInfo mSettingsInfo;
        /// <summary>
        /// Storage key under which the settings object is read and written.
        /// </summary>
        internal static readonly string SettingsName = "SettingsInfo";


        /// <summary>
        /// Set by the constructor to the most recently created instance; the day and week controls
        /// reach page state through it.
        /// </summary>
        public static MainPage mMainPage;
        /// <summary>
        /// The month being shown. DayPage greys out cells whose month differs from it, so it must
        /// be changed before a month is drawn.
        /// </summary>
        internal DateTime mCurrentDate;
        /// <summary>
        /// False in landscape; the ad fullscreen handler uses it to decide whether to hide the ad.
        /// </summary>
        internal bool IsVertical;

        public MainPage()
        {
            InitializeComponent();
            mMainPage = this;

            Loaded += new RoutedEventHandler(MainPage_Loaded);
            Unloaded += new RoutedEventHandler(MainPage_Unloaded);
            SmartMad.Ads.WindowsPhone7.WPF.AdView.SetApplicationID("YOUR_SMARTMAD_APP_ID");

            IsVertical = true;
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            // Only the first navigation loads settings; later navigations keep the object already
            // in memory.
            if (mSettingsInfo == null)
            {
                var currentSettings = StorageUtil.GetStoragInfo(SettingsName);
                if (currentSettings == null)
                {
                    // Defaults when nothing is stored: static QQ images, a transparent background
                    // and custom colours off, so the colour strings only matter once IsSelfColor
                    // is turned on.
                    mSettingsInfo = new SettingsInfo()
                    {
                        ImageInfos = new ImageInfo()
                        {
                            IsGif = false,
                            ImageType = ImageType.QQ,
                            GifType = GifType.QQ,
                            IsSelfColor = false,
                            IsBackroundTransferParent = true,
                            WorkDayColor = "800080",
                            HolidayColor = "FFA500"
                        }
                    };
                }
                else
                {
                    // Cast directly, which throws if the stored object is not a SettingsInfo.
                    mSettingsInfo = (SettingsInfo)currentSettings;
                }
            }

            base.OnNavigatedTo(e);

        }

        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            if (!HasLoaded)
            {
                mCurrentDate = System.DateTime.Now;
                X_Today.Text = CommonUtil.GetDayStr(mCurrentDate);
                SetCountDownDays(mCurrentDate);
                SetCalenderInfo(mCurrentDate, X_Month);
                HasLoaded = true;
            }
        }

        private void MainPage_Unloaded(object sender, RoutedEventArgs e)
        {
            // Runs on each unload, so the settings are written whenever the page leaves the visual
            // tree.
            StorageUtil.AddOrUpdateStoragInfo<SettingsInfo>(mSettingsInfo, SettingsName);
        }

        /// <summary>
        /// Sets the header text, then passes month the grid's first cell as computed by
        /// CommonUtil.GetMonthFirstDay.
        /// </summary>
        internal void SetCalenderInfo(DateTime date, MonthPage month)
        {
            X_CurrentMonth.Text = date.Year + "年 " + date.Month.ToString() + "月";

            var fistDay = CommonUtil.GetMonthFirstDay(date);
            month.SetMonthInfo(fistDay);
        }

        /// <summary>
        /// Chooses between a fixed greeting in normal_info and a countdown built from days_info and
        /// days, based on month and day; a non-empty normal_info wins. Month branches are tested in
        /// order, so m &lt; 4 only sees March, m &lt; 10 sees July to September, and months 11 and
        /// 12 land in the final else.
        /// </summary>
        private void SetCountDownDays(DateTime currentDate)
        {
            int days = 0;
            string days_info = string.Empty;
            string normal_info = string.Empty;

            DateTime target;

            var newYear = new DateTime(2012,1,1);


            int m = currentDate.Month;
            if (currentDate < newYear)
            {
                target = new DateTime(2011, 12, 31);
                days = target.DayOfYear - mCurrentDate.DayOfYear + 1;
                days_info = "元旦";
            }
            else if (m == 1)
            {

                if (currentDate.Day < 4)
                {
                    normal_info = "2012年，新的开始";
                }
                else if (currentDate.Day < 22)
                {
                    // Counts to a fixed day of the same month directly; on the 10th this gives 12.
                    days = 22 - currentDate.Day;
                    days_info = "过年";
                }
                else if (currentDate.Day < 29)
                {
                    normal_info = "过年啦，新年快乐";
                }
                else
                {
                    target = new DateTime(2012, 2, 14);
                    // The difference of DayOfYear values gives the day count when both dates lie
                    // in the same year. mCurrentDate equals currentDate here because
                    // MainPage_Loaded passes it in.
                    days = target.DayOfYear - mCurrentDate.DayOfYear;
                    days_info = "情人节";
                }
            }
            else if (m == 2)
            {
                if (currentDate.Day < 14)
                {
                    target = new DateTime(2012, 2, 14);
                    days = target.DayOfYear - mCurrentDate.DayOfYear;
                    days_info = "情人节";
                }
                else if (currentDate.Day == 14)
                {
                    normal_info = "快乐情人节";
                }
                else
                {
                    target = new DateTime(2012, 4, 2);
                    days = target.DayOfYear - mCurrentDate.DayOfYear;
                    days_info = "清明节";
                }

            }
            else if (m < 4)
            {

                target = new DateTime(2012, 4, 2);
                days = target.DayOfYear - mCurrentDate.DayOfYear;
                days_info = "清明节";
            }
            else if (m == 4)
            {

                if (currentDate.Day == 1)
                {
                    normal_info = "愚人节happy中";
                }
                else if (currentDate.Day < 5)
                {
                    normal_info = "清明假期中";
                }
                else if (currentDate.Day < 29)
                {
                    days = 29 - currentDate.Day;
                    days_info = "五一劳动节";
                }
                else
                {
                    normal_info = "五一劳动节happy中";
                }

            }
            else if (m == 5)
            {
                if (currentDate.Day == 1)
                {
                    normal_info = "五一劳动节happy中";
                }
                else
                {
                    target = new DateTime(2012, 6, 22);
                    days = target.DayOfYear - mCurrentDate.DayOfYear;
                    days_info = "端午节";
                }
            }
            else if (m == 6)
            {
                if (currentDate.Day < 22)
                {
                    days = 22 - currentDate.Day;
                    days_info = "端午节";
                }
                else if (currentDate.Day < 25)
                {
                    normal_info = "端午节happy 吃粽子```";
                }
                else
                {
                    target = new DateTime(2012, 9, 30);
                    days = target.DayOfYear - mCurrentDate.DayOfYear;
                    days_info = "中秋、国庆";
                }

            }
            else if (m < 10)
            {
                if (m == 9 && currentDate.Day == 30)
                {
                    normal_info = "中秋国庆high翻天";
                }
                else
                {
                    target = new DateTime(2012, 9, 30);
                    days = target.DayOfYear - mCurrentDate.DayOfYear;
                    days_info = "中秋、国庆";
                }

            }
            else if (m == 10)
            {
                if (currentDate.Day < 8)
                {
                    normal_info = "中秋国庆high翻天";
                }
                else
                {
                    target = new DateTime(2012, 12, 31);
                    // The +1 counts the target day itself, so on that day the countdown shows 1
                    // rather than 0.
                    days = target.DayOfYear - mCurrentDate.DayOfYear + 1;
                    days_info = "元旦";
                }
            }
            else
            {
                target = new DateTime(2012, 12, 31);
                days = target.DayOfYear - mCurrentDate.DayOfYear + 1;
                days_info = "元旦";
            }

            if (!string.IsNullOrEmpty(normal_info))
            {
                this.X_FestivalInfo.Text = normal_info;
            }
            else
            {
                this.X_FestivalInfo.Text = "距离" + days_info + days + "天";
            }
        }

        protected override void OnOrientationChanged(OrientationChangedEventArgs e)
        {
            // Landscape hides the today and countdown areas and shrinks the header. Portrait
            // restores them and shows the ad again, since the fullscreen handler may have
            // collapsed it while in landscape.
            if (e.Orientation == PageOrientation.LandscapeLeft || e.Orientation == PageOrientation.LandscapeRight)
            {
                X_Today.Visibility = Visibility.Collapsed;
               
                X_FestivalContainer.Visibility = Visibility.Collapsed;
                this.X_CurrentMonth.FontSize = 25;
                IsVertical = false;
            }
            else if (e.Orientation == PageOrientation.PortraitUp || e.Orientation == PageOrientation.PortraitDown)
            {
                X_Today.Visibility = Visibility.Visible;
                X_FestivalContainer.Visibility = Visibility.Visible;
                this.X_CurrentMonth.FontSize = 35;
                IsVertical = true;
                this.X_SmartAd.Visibility = Visibility.Visible;
            }

            // Both month views are told to resize after the layout switch, before the base handler
            // runs.
            this.X_Month.ResetHeight();
            this.X_NextMonth.ResetHeight();
            base.OnOrientationChanged(e);
        }

      

        /// <summary>
        /// Slides page horizontally from the given offset to 0 while fading it in over 500 ms. The
        /// TranslateX path only resolves when the page's RenderTransform is a CompositeTransform.
        /// </summary>
        private void NextMonthStoryBord(MonthPage page, double from)
        {
            var storyboard = new Storyboard();

            var translateAnim = new DoubleAnimation()
            {
                Duration = TimeSpan.FromMilliseconds(500),
                From = from,
                To = 0
            };
            storyboard.Children.Add(translateAnim);
            Storyboard.SetTarget(translateAnim, page);
            Storyboard.SetTargetProperty(translateAnim, new PropertyPath("(UIElement.RenderTransform).(CompositeTransform.TranslateX)"));


            var opacityAnim = new DoubleAnimation
            {
                Duration = TimeSpan.FromMilliseconds(500),
                From = 0,
                To = 1
            };

            storyboard.Children.Add(opacityAnim);
            Storyboard.SetTarget(opacityAnim, page);
            Storyboard.SetTargetProperty(opacityAnim, new PropertyPath("(UIElement.Opacity)"));

            storyboard.Begin();
        }

        /// <summary>
        /// The counterpart for the outgoing view: it slides from 0 to the given offset and fades
        /// from 1 to 0 over the same 500 ms, so both views move in step.
        /// </summary>
        private void CurrentMonthStoryBoard(MonthPage page, double to)
        {
            var storyboard = new Storyboard();
            var translateAnim = new DoubleAnimation()
            {
                Duration = TimeSpan.FromMilliseconds(500),
                From = 0,
                To = to
            };
            storyboard.Children.Add(translateAnim);
            Storyboard.SetTarget(translateAnim, page);
            Storyboard.SetTargetProperty(translateAnim, new PropertyPath("(UIElement.RenderTransform).(CompositeTransform.TranslateX)"));


            var opacityAnim = new DoubleAnimation
            {
                Duration = TimeSpan.FromMilliseconds(500),
                From = 1,
                To = 0
            };

            storyboard.Children.Add(opacityAnim);
            Storyboard.SetTarget(opacityAnim, page);
            Storyboard.SetTargetProperty(opacityAnim, new PropertyPath("(UIElement.Opacity)"));

            storyboard.Completed += new EventHandler(board_Completed);
            storyboard.Begin();
        }

        void board_Completed(object sender, EventArgs e)
        {
        }


        private void GestureListener_DragStarted(object sender, DragStartedGestureEventArgs e)
        {
        }

        private void GestureListener_DragDelta(object sender, DragDeltaGestureEventArgs e)
        {
        }

        /// <summary>
        /// A left swipe (negative change) moves forward one month and a right swipe moves back one.
        /// X_Month is redrawn with the month being left, and the new month is drawn into X_NextMonth
        /// and slides in from the swipe side while X_Month slides out the other way. Each page is
        /// drawn while mCurrentDate holds its month, so the grey-out in DayPage matches it.
        /// </summary>
        private void GestureListener_DragCompleted(object sender, DragCompletedGestureEventArgs e)
        {
            // Vertical drags are ignored. A horizontal drag with zero change redraws X_Month but
            // leaves the month as it was.
            if (e.Direction == System.Windows.Controls.Orientation.Horizontal)
            {
                SetCalenderInfo(mCurrentDate, X_Month);
                if (e.HorizontalChange < 0)
                {
                    mCurrentDate = mCurrentDate.AddMonths(1);
                    SetCalenderInfo(mCurrentDate, X_NextMonth);
                    // The offsets pair up: the new month enters from +100 while the old one leaves
                    // to -100, so the content moves left with the finger.
                    NextMonthStoryBord(X_NextMonth, 100);
                    CurrentMonthStoryBoard(X_Month, -100);
                }
                else if (e.HorizontalChange > 0)
                {
                    mCurrentDate = mCurrentDate.AddMonths(-1);
                    SetCalenderInfo(mCurrentDate, X_NextMonth);
                    NextMonthStoryBord(X_NextMonth, -100);
                    CurrentMonthStoryBoard(X_Month, 100);
                }
            }
        }

        private void SettingsBtn_Click(object sender, EventArgs e)
        {
            NavigateTo("/Pages/SettingsPage.xaml");
        }

        internal void NavigateTo(string uri)
        {
            this.NavigationService.Navigate(new Uri(uri, UriKind.Relative));
        }



        /// <summary>
        /// Redraws both month views for mCurrentDate with the current mSettingsInfo; X_NextMonth
        /// gets the same month as X_Month, not a neighbouring one.
        /// </summary>
        internal void ReSetCalenderAfterSettingsChanged()
        {
            this.SetCalenderInfo(this.mCurrentDate, this.X_Month);
            this.SetCalenderInfo(this.mCurrentDate, this.X_NextMonth);
        }

        private void adView1_AdViewEvent(object sender, SmartMad.Ads.WindowsPhone7.WPF.AdViewEventArgs args)
        {
        }

        /// <summary>
        /// Same destination as SettingsBtn_Click.
        /// </summary>
        private void ChangePickerButton_Click(object sender, RoutedEventArgs e)
        {
            NavigateTo("/Pages/SettingsPage.xaml");
        }


        /// <summary>
        /// The ad is collapsed only in landscape, when it leaves fullscreen; OnOrientationChanged
        /// shows it again on return to portrait.
        /// </summary>
        private void X_SmartAd_AdViewFullscreenEvent(object sender, SmartMad.Ads.WindowsPhone7.WPF.AdViewFullscreenEventArgs args)
        {
            if (!IsVertical && !args.fullscreen)
            {
                X_SmartAd.Visibility = Visibility.Collapsed;
            }
        }

    }
}
