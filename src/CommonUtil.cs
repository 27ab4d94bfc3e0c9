/*
 * Holds the calendar rules shared by the pages: two lazily built lists of fixed dates, one of
 * dates to treat as working days and one of holidays, which IsHoliday checks before it falls back
 * to the weekend test. GetMonthFirstDay works out the first cell of a month grid with help from
 * GetMonthDayCounts. The other helpers format a date with its weekday label and map image and GIF
 * enum values to relative resource paths. Both lists are static and built on first read, so every
 * caller shares the same instances for the life of the process.
 */
using System;
using System.Collections.Generic;
using ImageTools;
using ImageTools.IO;
using ImageTools.IO.Gif;
using HolidayCalender.Classes;

namespace HolidayCalender
{
    public class CommonUtil
    {
        /// <summary>
        /// Stays null until WorkDateList is first read, then holds the built list.
        /// </summary>
        private static List<DateTime> _WorkDateList;
        /// <summary>
        /// Public, so it can be replaced from outside; the HolidayDateList getter only builds the
        /// list while this is null.
        /// </summary>
        public static List<DateTime> _HolidayDateList;

        public static List<DateTime> WorkDateList
        {
            get
            {
                if (_WorkDateList == null)
                {
                    _WorkDateList = GetWorkDateList();
                }


                return _WorkDateList;
            }
        }

        /// <summary>
        /// 需要区分 ，调休补班，而非补节日
        /// </summary>
        private static List<DateTime> GetWorkDateList()
        {
            List<DateTime> tempList = new List<DateTime>();
            tempList.Add(new DateTime(2011, 12, 31));
            tempList.Add(new DateTime(2012, 1, 21));
            tempList.Add(new DateTime(2012, 1, 29));
            tempList.Add(new DateTime(2012, 3, 31));
            tempList.Add(new DateTime(2012, 4, 1));
            tempList.Add(new DateTime(2012, 4, 28));
            tempList.Add(new DateTime(2012, 9, 29));
            return tempList;
        }

        public static List<DateTime> HolidayDateList
        {
            get
            {
                if (_HolidayDateList == null)
                {
                    _HolidayDateList = GetHolidayDateList();
                }
                return _HolidayDateList;
            }
        }


        private static List<DateTime> GetHolidayDateList()
        {
            List<DateTime> tempList = new List<DateTime>();
            tempList.Add(new DateTime(2012, 1, 2));
            tempList.Add(new DateTime(2012, 1, 3));
            tempList.Add(new DateTime(2012, 1, 23));
            tempList.Add(new DateTime(2012, 1, 24));
            tempList.Add(new DateTime(2012, 1, 25));
            tempList.Add(new DateTime(2012, 1, 26));
            tempList.Add(new DateTime(2012, 1, 27));
            tempList.Add(new DateTime(2012, 4, 2));
            tempList.Add(new DateTime(2012, 4, 3));
            tempList.Add(new DateTime(2012, 4, 4));
            tempList.Add(new DateTime(2012, 4, 30));
            tempList.Add(new DateTime(2012, 5, 1));
            tempList.Add(new DateTime(2012, 6, 22));

            tempList.Add(new DateTime(2012, 10, 1));
            tempList.Add(new DateTime(2012, 10, 2));
            tempList.Add(new DateTime(2012, 10, 3));
            tempList.Add(new DateTime(2012, 10, 4));
            tempList.Add(new DateTime(2012, 10, 5));

            return tempList;
        }

        /// <summary>
        /// Returns 31 unless the month is in the 30-day set; February gets 29 when the year divides
        /// by 4 and 28 otherwise. The month is not range-checked, so a value outside 1 to 12 also
        /// yields 31.
        /// </summary>
        public static int GetMonthDayCounts(int year, int momth)
        {
            var days = 31;

            var thirtyDayMonths = new List<int>()
            {
                4,6,9,11
            };

            if (thirtyDayMonths.Contains(momth))
            {
                days = 30;
            }

            if (momth == 2)
            {
                if (year % 4 == 0)
                {
                    days = 29;
                }
                else
                {
                    days = 28;
                }

            }
            return days;
        }

        /// <summary>
        /// The checks run in a set order: working-day list, then holiday list, then weekend. A
        /// listed working day that falls on a Saturday therefore returns false. List.Contains
        /// compares whole DateTime values, so a date that carries a time of day matches no list
        /// entry and only the weekend test decides it.
        /// </summary>
        public static Boolean IsHoliday(DateTime date)
        {
            if (WorkDateList.Contains(date))
            {
                return false;
            }

            if (HolidayDateList.Contains(date))
            {
                return true;
            }

            if (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the date of the grid's first cell for the month of date: the Sunday before its
        /// first day, which always lies in the previous month. DayOfWeek gives Sunday as 0, and
        /// that is turned into 7 so a month starting on Sunday still shows a full week before it.
        /// Example: the first falls on a Wednesday (3) and the previous month has 31 days, so 31 -
        /// 3 + 1 = 29, and that month's 29th is the Sunday three days earlier.
        /// </summary>
        public static DateTime GetMonthFirstDay(DateTime date)
        {
            var currentMonthFirstDay = new DateTime(date.Year, date.Month, 1);
            var tempMonth = date.Month;
            var tempYear = date.Year;

            // January steps back to December of the previous year.
            if (tempMonth == 1)
            {
                tempMonth = 12;
                tempYear -= 1;
            }
            else
            {
                tempMonth -= 1;
            }
            var dayCounts = GetMonthDayCounts(tempYear, tempMonth);
            var weedDay = (int)currentMonthFirstDay.DayOfWeek;
            weedDay = weedDay == 0 ? 7 : weedDay;
            var firstDay = dayCounts - weedDay + 1;
            return new DateTime(tempYear, tempMonth, firstDay);
        }

        /// <summary>
        /// Day count of the month before date, with the same January wrap as GetMonthFirstDay.
        /// </summary>
        private static int GetProMonthDays(DateTime date)
        {
            var tempMonth = date.Month;
            var tempYear = date.Year;

            if (tempMonth == 1)
            {
                tempMonth = 12;
                tempYear -= 1;
            }
            else
            {
                tempMonth -= 1;
            }
            var dayCounts = GetMonthDayCounts(tempYear, tempMonth);
            return dayCounts;
        }

        public static string GetDayStr(DateTime date)
        {
            // Joins the year, month and day numbers with their unit characters, then adds the
            // weekday label.
            var dayStr = date.Year + "年" + date.Month + "月" + date.Day + "日 " + WeekDayStr(date.DayOfWeek);
            return dayStr;
        }

        public static string WeekDayStr(DayOfWeek dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case DayOfWeek.Sunday:
                    return "星期日";
                case DayOfWeek.Monday:
                    return "星期一";
                case DayOfWeek.Tuesday:
                    return "星期二";
                case DayOfWeek.Wednesday:
                    return "星期三";
                case DayOfWeek.Thursday:
                    return "星期四";
                case DayOfWeek.Friday:
                    return "星期五";

                // Saturday shares the default branch, so a value outside the enum also yields the
                // Saturday label.
                case DayOfWeek.Saturday:
                default:
                    return "星期六";
            }

        }

        public static System.Windows.Media.ImageSource GetNormalImgSource(string imgUrl)
        {
            return new System.Windows.Media.Imaging.BitmapImage(new Uri(imgUrl, UriKind.Relative));
        }

        /// <summary>
        /// Every static file name here contains Yes, and DayPage swaps it for No to get the
        /// working-day image, so new names must follow the same pattern. Unlisted values fall back
        /// to the QQ image.
        /// </summary>
        public static string GetImgUri(ImageType type)
        {
            string imgUri = string.Empty;

            switch (type)
            {
                case ImageType.QQ:
                    imgUri = "qqYes.png";
                    break;
                case ImageType.Frog:
                    imgUri = "frogYes.png";
                    break;
                case ImageType.Bottle:
                    imgUri = "bottleYes.png";
                    break;
                case ImageType.Zom:
                    imgUri = "zomYes.png";
                    break;
                case ImageType.Boy:
                    imgUri = "boyYes.png";
                    break;
                case ImageType.MetroSms:
                    imgUri = "metroSmsYes.jpg";
                    break;
                default:
                    imgUri = "qqYes.png";
                    break;
            }

            // A relative path one level up, which GetNormalImgSource turns into a relative Uri.
            imgUri = "../Res/Images/" + imgUri;

            return imgUri;
        }


        /// <summary>
        /// Returns the holiday GIF path under /Res/Gif/; for working days DayPage swaps Yes for No
        /// in the same way.
        /// </summary>
        public static string GetGifUri(GifType type)
        {
            string imgUri = string.Empty;

            switch (type)
            {
                case GifType.QQ:
                    imgUri = "QYes.gif";
                    break;
                case GifType.Baozi:
                    imgUri = "baoziYes.gif";
                    break;
                default:
                    break;
            }

            imgUri = "/Res/Gif/" + imgUri;

            return imgUri;
        }
    }
}
