/*
 * Page whose code-behind only loads its XAML layout, with no further logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace HolidayCalender.Pages
{
    public partial class WeekHeaderPage : PhoneApplicationPage
    {
        public WeekHeaderPage()
        {
            InitializeComponent();
        }
    }
}
