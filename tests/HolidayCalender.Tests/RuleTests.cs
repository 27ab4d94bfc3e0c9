using System;
using System.Windows.Media;
using Xunit;

namespace HolidayCalender.Tests
{
    public class RuleTests
    {
        [Theory]
        [InlineData(2012, 1, 21, false)] // a listed make-up workday on a Saturday
        [InlineData(2012, 10, 1, true)]  // a listed holiday on a Monday
        [InlineData(2012, 3, 10, true)]  // a plain Saturday
        [InlineData(2012, 3, 12, false)] // a plain Monday
        public void IsHolidayChecksMakeUpWorkdaysThenListedHolidaysThenWeekends(int year, int month, int day, bool holiday)
        {
            Assert.Equal(holiday, CommonUtil.IsHoliday(new DateTime(year, month, day)));
        }

        [Theory]
        [InlineData(2013, 1, 2012, 12, 30)] // January looks back to December of the year before
        [InlineData(2012, 4, 2012, 3, 25)]  // a month starting on a Sunday shows a whole week before it
        public void GetMonthFirstDayIsTheSundayBeforeTheFirst(int year, int month, int firstYear, int firstMonth, int firstDay)
        {
            Assert.Equal(new DateTime(firstYear, firstMonth, firstDay), CommonUtil.GetMonthFirstDay(new DateTime(year, month, 15)));
        }

        [Theory]
        [InlineData("FFA500", 0xFF, 0xFF, 0xA5, 0x00)]
        [InlineData("80ffa500", 0x80, 0xFF, 0xA5, 0x00)]
        [InlineData("#FFA500", 0xFF, 0xFF, 0xA5, 0x00)]
        public void ColorFactoryReadsSixOrEightDigitsWithOrWithoutHash(string text, byte a, byte r, byte g, byte b)
        {
            Assert.Equal(Color.FromArgb(a, r, g, b), ColorFactory.GetColorFromString(text));
        }
    }
}
