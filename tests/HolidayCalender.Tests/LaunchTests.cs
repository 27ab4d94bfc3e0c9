/*
 * Checks that launching puts the main page in the root frame and opens the game session until the
 * phone is closed, and that pages open by their XAML path with back returning to the main page.
 */
using HolidayCalender.Pages;
using OpenXLive;
using WindowsPhone.Device;
using Xunit;

namespace HolidayCalender.Tests
{
    public class LaunchTests : AppTest
    {
        [Fact]
        public void LaunchShowsMainPageInTheRootFrameWithTheGameSessionOpenUntilClose()
        {
            // Built by hand rather than through Launch so the App instance stays reachable for the
            // root frame and root visual checks.
            var app = new App();
            var phone = new Phone(app.RootFrame);

            phone.Launch();

            Assert.IsType<MainPage>(app.RootFrame.Content);
            Assert.Same(app.RootFrame, app.RootVisual);
            Assert.NotNull(XLiveGameManager.CurrentSession);
            // Closed here so the session's end can be checked; the base class never saw this
            // phone, so Dispose does not close it again.
            phone.Close();
            Assert.Null(XLiveGameManager.CurrentSession);
        }

        [Fact]
        public void GifPageShowsItsTwoAnimatedImagesAndWeekHeaderPageOpens()
        {
            var phone = Launch();

            phone.Do("open /Pages/GifPage.xaml");
            var gifPage = Assert.IsType<GifPage>(phone.Page);
            Assert.Equal("/Res/Gif/QnoGif.gif", gifPage.imgGif.Source.UriSource.OriginalString);
            Assert.Equal("/Res/Gif/QyesGif.gif", gifPage.imgGifYes.Source.UriSource.OriginalString);
            AssertImagesExist(phone.Screen());

            phone.Do("back");
            Assert.IsType<MainPage>(phone.Page);
            phone.Do("open /Pages/WeekHeaderPage.xaml");
            Assert.IsType<WeekHeaderPage>(phone.Page);
        }
    }
}
