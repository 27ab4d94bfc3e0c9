/*
 * Holds one day's number and its holiday and enabled flags.
 */
namespace HolidayCalender.Classes
{
    public class DayInfo
    {
        public bool IsHoliday;
        public int Day;
        public bool IsEnable;     
    }
}
