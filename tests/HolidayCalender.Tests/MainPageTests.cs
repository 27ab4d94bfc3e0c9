/*
 * Drives the main page on the test phone and checks the month grid, the title, swipes between
 * months, rotation and the ad. Each test launches with empty settings, so the grid uses the
 * default images and a transparent background. Expected dates come from
 * CommonUtil.GetMonthFirstDay, so the tests hold for whatever today is.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using HolidayCalender.Pages;
using SmartMad.Ads.WindowsPhone7.WPF;
using Xunit;

namespace HolidayCalender.Tests
{
    public class MainPageTests : AppTest
    {
        /// <summary>
        /// The cast expects each month panel's RenderTransform to be a CompositeTransform; its
        /// TranslateX is the panel's slide offset.
        /// </summary>
        private static CompositeTransform Transform(MonthPage month) => (CompositeTransform)month.RenderTransform;

        [Fact]
        public void MonthGridShowsTheMonthFromTheSundayBeforeItsFirstDay()
        {
            var phone = Launch();
            var main = Assert.IsType<MainPage>(phone.Page);
            var today = DateTime.Today;

            Assert.Equal(today.Year + "年 " + today.Month + "月", main.X_CurrentMonth.Text);
            var rows = Rows(main.X_Month);
            var cells = Cells(main.X_Month);
            Assert.Equal(6, rows.Length);
            // Six rows of seven always fill 42 cells from the Sunday before the first; for April
            // 2012, which starts on a Sunday, the grid runs from 25 March to 5 May.
            Assert.Equal(42, cells.Length);
            var first = CommonUtil.GetMonthFirstDay(today);
            Assert.Equal(DayOfWeek.Sunday, first.DayOfWeek);
            for (var i = 0; i < cells.Length; i++)
            {
                var date = first.AddDays(i);
                var cell = cells[i];
                var weekend = date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday;
                Assert.Equal(date.Day.ToString(), cell.X_DayNum.Text);
                // With default settings the image follows the weekday alone: Saturdays and Sundays
                // get the Yes image, every other day the No image.
                Assert.Equal("../Res/Images/qq" + (weekend ? "Yes" : "No") + ".png", ((BitmapImage)cell.X_DayImage.Source).UriSource.OriginalString);
                Assert.Equal(Visibility.Collapsed, cell.imgGif.Visibility);
                Assert.Equal(Colors.Transparent, ((SolidColorBrush)cell.LayoutRoot.Background).Color);
                Assert.Equal(date == today ? Visibility.Visible : Visibility.Collapsed, cell.X_Border.Visibility);
                // Days outside the shown month get the grey overlay, and only today's cell shows
                // the border.
                Assert.Equal(date.Month != today.Month ? Visibility.Visible : Visibility.Collapsed, cell.X_Gray.Visibility);
            }
            // Row i holds cells i*7 to i*7+6; a row with no day of the shown month is collapsed,
            // as the first row of April 2012 (25 to 31 March) would be.
            var allGrey = rows.Select((row, i) => Enumerable.Range(i * 7, 7).All(c => first.AddDays(c).Month != today.Month)).ToArray();
            Assert.Equal(allGrey.Select(grey => grey ? Visibility.Collapsed : Visibility.Visible), rows.Select(row => row.Visibility));
            // Cells are 100 high when a row is hidden and 85 when all six rows show, so the grid
            // keeps its height.
            Assert.All(cells, cell => Assert.Equal(allGrey.Contains(true) ? 100 : 85, cell.LayoutRoot.Height));
            AssertImagesExist(phone.Screen());
        }

        [Fact]
        public void TitleShowsTodayAndTheCountdownOrGreeting()
        {
            var main = Assert.IsType<MainPage>(Launch().Page);
            var today = DateTime.Today;

            Assert.StartsWith(today.Year + "年" + today.Month + "月" + today.Day + "日 星期", main.X_Today.Text);
            Assert.NotEqual(string.Empty, main.X_FestivalInfo.Text);
        }

        [Fact]
        public void SwipeLeftShowsTheNextMonthAndSwipeRightTheOneBefore()
        {
            var phone = Launch();
            var main = Assert.IsType<MainPage>(phone.Page);
            var next = DateTime.Today.AddMonths(1);

            phone.Do("swipe left");
            Assert.Equal(next.Year + "年 " + next.Month + "月", main.X_CurrentMonth.Text);
            Assert.Equal(CommonUtil.GetMonthFirstDay(next).Day.ToString(), Cells(main.X_NextMonth)[0].X_DayNum.Text);
            // After a left swipe the new month sits in X_NextMonth, fully shown at offset 0, while
            // the old panel has faded out at offset -100.
            Assert.Equal(1, main.X_NextMonth.Opacity);
            Assert.Equal(0, Transform(main.X_NextMonth).TranslateX);
            Assert.Equal(0, main.X_Month.Opacity);
            Assert.Equal(-100, Transform(main.X_Month).TranslateX);

            phone.Do("swipe right");
            // The first right swipe returns to today's month and the second reaches the month
            // before; the old panel then leaves at +100, the side opposite a left swipe.
            phone.Do("swipe right");
            var before = DateTime.Today.AddMonths(-1);
            Assert.Equal(before.Year + "年 " + before.Month + "月", main.X_CurrentMonth.Text);
            Assert.Equal(CommonUtil.GetMonthFirstDay(before).Day.ToString(), Cells(main.X_NextMonth)[0].X_DayNum.Text);
            Assert.Equal(100, Transform(main.X_Month).TranslateX);
        }

        [Fact]
        public void RotatingToLandscapeHidesTheTitleAndPortraitBringsItBack()
        {
            var phone = Launch();
            var main = Assert.IsType<MainPage>(phone.Page);
            // Taken in portrait before rotating, because landscape heights are also chosen by
            // whether any row is hidden: 70 if so, 65 if not.
            var partRows = Rows(main.X_Month).Any(row => row.Visibility == Visibility.Collapsed);

            phone.Do("rotate landscape");
            Assert.Equal(Visibility.Collapsed, main.X_Today.Visibility);
            Assert.Equal(Visibility.Collapsed, main.X_FestivalContainer.Visibility);
            Assert.Equal(25, main.X_CurrentMonth.FontSize);
            Assert.All(Cells(main.X_Month), cell => Assert.Equal(partRows ? 70 : 65, cell.LayoutRoot.Height));

            phone.Do("rotate portrait");
            Assert.Equal(Visibility.Visible, main.X_Today.Visibility);
            Assert.Equal(Visibility.Visible, main.X_FestivalContainer.Visibility);
            Assert.Equal(35, main.X_CurrentMonth.FontSize);
            Assert.All(Cells(main.X_Month), cell => Assert.Equal(partRows ? 100 : 85, cell.LayoutRoot.Height));
        }

        [Fact]
        public void AdGetsItsAppIdAndCollapsesAfterFullScreenOnlyInLandscape()
        {
            var phone = Launch();
            var main = Assert.IsType<MainPage>(phone.Page);
            // The ad's application ID is set while the app starts, before any tap.
            Assert.False(string.IsNullOrEmpty(AdView.ApplicationID));

            phone.Do("tap X_SmartAd");
            // The tap opens the ad full screen and closes it again; in portrait the ad stays
            // visible afterwards.
            Assert.Equal(Visibility.Visible, main.X_SmartAd.Visibility);

            phone.Do("rotate landscape");
            phone.Do("tap X_SmartAd");
            // In landscape the same full-screen round trip collapses the ad, and rotating back to
            // portrait shows it again.
            Assert.Equal(Visibility.Collapsed, main.X_SmartAd.Visibility);

            phone.Do("rotate portrait");
            Assert.Equal(Visibility.Visible, main.X_SmartAd.Visibility);
        }
    }
}
