/*
 * Fills a month grid of WeekPage rows and sizes them. SetMonthInfo gives each row, in child order,
 * a start date seven days after the previous row's, and ResetHeight then picks a single row height
 * from MainPage's orientation and from whether every row is visible.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace HolidayCalender.Pages
{
    public partial class MonthPage : UserControl
    {
        public MonthPage()
        {
            InitializeComponent();
        }       

        internal void SetMonthInfo(DateTime monthFirstDay)
        {
            foreach (UIElement ele in LayoutRoot.Children)
            {
                if (ele is WeekPage)
                {
                    (ele as WeekPage).SetWeekInfo(monthFirstDay);
                    // The date advances only for WeekPage children, so other elements in
                    // LayoutRoot don't shift the weeks.
                    monthFirstDay = monthFirstDay.AddDays(7);
                }
            }
            ResetHeight();
        }

        internal void ResetHeight()
        {
            bool isAllVisible = true;
            foreach (UIElement ele in LayoutRoot.Children)
            {
                if (ele is WeekPage && !(ele as WeekPage).IsVisible)
                {
                    isAllVisible = false;
                    break;
                }
            }

            // For example, portrait with all rows visible gives 85 for each row, and landscape
            // with one row hidden gives 70.
            double weekHeight = 100;
            if (MainPage.mMainPage.IsVertical)
            {
                if (isAllVisible)
                {
                    weekHeight = 85;
                }
                else
                {
                    weekHeight = 100;
                }
            }
            else
            {
                if (isAllVisible)
                {
                    weekHeight = 65;
                }
                else
                {
                    weekHeight = 70;
                }
            }
          
            foreach (UIElement ele in LayoutRoot.Children)
            {
                if (ele is WeekPage)
                {
                    (ele as WeekPage).ResetHeight(weekHeight);
                }
            }
        }
    }
}
