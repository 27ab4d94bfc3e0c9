/*
 * Shows one row of the month grid. SetWeekInfo gives each DayPage child a consecutive date,
 * starting from the day passed in, then hides the whole row when every cell falls outside the
 * month being viewed.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace HolidayCalender.Pages
{
    public partial class WeekPage : UserControl
    {
       internal bool IsVisible;

        public WeekPage()
        {
            InitializeComponent();
        }

        internal void SetWeekInfo(DateTime weekFirstDay)
        {
            // Child order sets the weekday order; children that are not DayPage are skipped and
            // use up no date.
            foreach (var item in this.LayoutRoot.Children)
            {
                if (item is DayPage)
                {
                    (item as DayPage).SetImageSettings(MainPage.mMainPage.mSettingsInfo.ImageInfos, weekFirstDay);
                    weekFirstDay = weekFirstDay.AddDays(1);
                }
            }
            // Reads the isGray flags set in the loop above, so this loop must come after it; a row
            // with no DayPage children stays collapsed.
            IsVisible = false;
            foreach (var item in this.LayoutRoot.Children)
            {
                if (item is DayPage)
                {
                    if (!(item as DayPage).isGray)
                    {
                        IsVisible = true;
                        break;
                    }
                }
            }

            if (IsVisible)
            {
                this.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        internal void ResetHeight(double height)
        {
            foreach (var item in this.LayoutRoot.Children)
            {
                if (item is DayPage)
                {
                    (item as DayPage).ResetHeight(height);
                }
            }
        }
    }
}
