using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Text.RegularExpressions;
using HolidayCalender.Pages;
using WindowsPhone.Device;
using Xunit;

// The app keeps static state (the main page, the settings, the game session): one collection, one test at a time.
[assembly: CollectionBehavior(CollectionBehavior.CollectionPerAssembly)]

namespace HolidayCalender.Tests
{
    /// <summary>
    /// Starts the app on the phone as the phone example does, with no stored settings, and closes it after the test.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        private Phone phone;

        protected AppTest()
        {
            IsolatedStorageSettings.ApplicationSettings.Clear();
        }

        protected Phone Launch()
        {
            phone = new Phone(new App().RootFrame);
            phone.Launch();
            return phone;
        }

        protected static WeekPage[] Rows(MonthPage month) => month.LayoutRoot.Children.OfType<WeekPage>().ToArray();

        protected static DayPage[] Cells(MonthPage month) => Rows(month).SelectMany(row => row.LayoutRoot.Children.OfType<DayPage>()).ToArray();

        /// <summary>
        /// Every image that the screen names is a file of the app's output.
        /// </summary>
        protected static void AssertImagesExist(string screen)
        {
            foreach (Match image in Regex.Matches(screen, @"/Res/\S+"))
            {
                Assert.True(File.Exists(Path.Combine(AppContext.BaseDirectory, image.Value.TrimStart('/'))), image.Value);
            }
        }

        public void Dispose()
        {
            phone?.Close();
        }
    }
}
