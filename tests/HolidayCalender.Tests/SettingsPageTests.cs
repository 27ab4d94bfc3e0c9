/*
 * Opens the settings page from the main page and checks its defaults, how edits redraw the four
 * preview cells, the colour box's check, and that back and the next launch apply the stored
 * settings. AppTest clears stored settings before each test, so every value read here was written
 * during that test.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using HolidayCalender.Classes;
using HolidayCalender.Pages;
using WindowsPhone.Device;
using Xunit;

namespace HolidayCalender.Tests
{
    public class SettingsPageTests : AppTest
    {
        /// <summary>
        /// The settings page opens only through the main page's button, so each test launches
        /// first.
        /// </summary>
        private SettingsPage OpenSettings(out Phone phone)
        {
            phone = Launch();
            phone.Do("tap X_ChangePcikerBtn");
            return Assert.IsType<SettingsPage>(phone.Page);
        }

        /// <summary>
        /// Reads the gif source when the gif is showing and the still image otherwise, so one
        /// helper covers both image modes.
        /// </summary>
        private static string Image(DayPage cell) => cell.imgGif.Visibility == Visibility.Visible
            ? cell.imgGif.Source.UriSource.OriginalString
            : ((BitmapImage)cell.X_DayImage.Source).UriSource.OriginalString;

        private static Color Background(DayPage cell) => ((SolidColorBrush)cell.LayoutRoot.Background).Color;

        [Fact]
        public void TitleButtonStoresTheSettingsAndOpensThemWithPreviewsWithoutDayNumbers()
        {
            var page = OpenSettings(out _);

            // Storage was cleared before the test, so this proves the tap itself stored the
            // settings.
            Assert.True(StorageUtil.IsContainsProperty(MainPage.SettingsName));
            Assert.False(page.X_GifRadioBtn.IsChecked);
            Assert.True(page.X_NormalImageRadioBtn.IsChecked);
            Assert.True(page.X_Transferparent.IsChecked);
            Assert.Equal(0, page.X_ImagePicker.SelectedIndex);
            Assert.Equal(0, page.X_GifImagePicker.SelectedIndex);
            // The default colours as text: workday 800080 and holiday FFA500, the same values
            // Purple and Orange hold.
            Assert.Equal("800080", page.X_WorkTxtBox.Text);
            Assert.Equal("FFA500", page.X_HolidayTxtBox.Text);
            var previews = new[] { page.X_yes, page.X_No, page.X_yes1, page.X_No1 };
            // The Yes previews show the holiday image and the No previews the workday image, two
            // of each.
            Assert.Equal(new[] { "../Res/Images/qqYes.png", "../Res/Images/qqNo.png", "../Res/Images/qqYes.png", "../Res/Images/qqNo.png" }, previews.Select(Image));
            // Previews only show image and colour, so their day numbers are hidden.
            Assert.All(previews, cell => Assert.Equal(Visibility.Collapsed, cell.X_DayNum.Visibility));
        }

        [Fact]
        public void EditsRedrawThePreviewsAndABadColourShowsTheTipAndIsNotUsed()
        {
            var page = OpenSettings(out var phone);

            phone.Do("tap X_GifRadioBtn");
            Assert.False(page.X_NormalImageRadioBtn.IsChecked);
            Assert.Equal("/Res/Gif/QYes.gif", Image(page.X_yes));
            phone.Do("pick X_GifImagePicker 1");
            Assert.Equal("/Res/Gif/baoziNo.gif", Image(page.X_No));
            phone.Do("tap X_NormalImageRadioBtn");
            phone.Do("pick X_ImagePicker 2");
            Assert.Equal("../Res/Images/bottleYes.png", Image(page.X_yes1));

            phone.Do("tap X_PreBackground");
            Assert.Equal(Colors.Orange, Background(page.X_yes));
            // The preset background paints holidays orange and workdays purple.
            Assert.Equal(Colors.Purple, Background(page.X_No));
            phone.Do("tap X_SelfBackground");
            Assert.False(page.X_PreBackground.IsChecked);
            phone.Do("type X_WorkTxtBox 12G");
            Assert.StartsWith("工作日", page.X_Tip.Text);
            // A bad colour shows the tip, which starts with the workday label, and the workday
            // preview keeps its last good colour.
            Assert.Equal(ColorFactory.GetColorFromString("800080"), Background(page.X_No));
            phone.Do("type X_WorkTxtBox 00FF00");
            Assert.Equal(string.Empty, page.X_Tip.Text);
            // A valid colour clears the tip and is applied straight away.
            Assert.Equal(ColorFactory.GetColorFromString("00FF00"), Background(page.X_No1));
            phone.Do("tap X_Transferparent");
            Assert.Equal(Colors.Transparent, Background(page.X_yes1));
        }

        [Theory]
        [InlineData("12345", true)]     // wrong length
        [InlineData("12345G", true)]    // not a hex digit
        [InlineData("A1B2C3", false)]
        [InlineData("FFA1B2C3", false)]
        public void ColourBoxTakesSixOrEightHexDigits(string text, bool tip)
        {
            var page = OpenSettings(out var phone);

            phone.Do("type X_HolidayTxtBox " + text);

            Assert.Equal(tip, page.X_Tip.Text.Length > 0);
        }

        [Fact]
        public void BackRedrawsTheCalendarWithTheNewSettingsAndTheNextLaunchUsesThem()
        {
            OpenSettings(out var phone);
            phone.Do("tap X_GifRadioBtn");
            phone.Do("pick X_GifImagePicker 1");
            phone.Do("tap X_SelfBackground");
            phone.Do("type X_WorkTxtBox 00FF00");

            phone.Do("back");
            var main = Assert.IsType<MainPage>(phone.Page);
            // Back redraws both month panels, so every cell in X_Month and X_NextMonth now shows a
            // baozi gif.
            Assert.All(Cells(main.X_Month).Concat(Cells(main.X_NextMonth)), cell => Assert.StartsWith("/Res/Gif/baozi", Image(cell)));
            var stored = (SettingsInfo)StorageUtil.GetStoragInfo(MainPage.SettingsName);
            Assert.True(stored.ImageInfos.IsGif);
            Assert.Equal(GifType.Baozi, stored.ImageInfos.GifType);
            Assert.Equal("00FF00", stored.ImageInfos.WorkDayColor);
            // Closed by hand because the next Launch replaces the phone that Dispose closes.
            phone.Close();

            var cells = Cells(Assert.IsType<MainPage>(Launch().Page).X_Month);
            Assert.Contains(cells, cell => Image(cell) == "/Res/Gif/baoziNo.gif" && Background(cell).Equals(ColorFactory.GetColorFromString("00FF00")));
            // The new launch reads the stored settings: workday cells get the baozi No gif on the
            // new green, and holiday cells the baozi Yes gif on the untouched default FFA500.
            Assert.Contains(cells, cell => Image(cell) == "/Res/Gif/baoziYes.gif" && Background(cell).Equals(ColorFactory.GetColorFromString("FFA500")));
        }

        [Fact]
        public void FeedbackOpensAMailToTheFeedbackAddress()
        {
            OpenSettings(out var phone);
            var output = Console.Out;
            var mail = new StringWriter();
            // The feedback mail is checked through console output, so Console.Out is redirected to
            // a StringWriter here.
            Console.SetOut(mail);
            try
            {
                phone.Do("tap 反馈");
            }
            finally
            {
                // Restored in finally so later tests keep the real console even if the tap throws.
                Console.SetOut(output);
            }

            // Both the feedback address and the mail's title text must appear in what was written.
            Assert.Contains("feedback@calendar-app.example", mail.ToString());
            Assert.Contains("2012放假安排时间表 反馈", mail.ToString());
        }
    }
}
