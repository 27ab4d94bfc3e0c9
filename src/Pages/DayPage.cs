/*
 * Draws one calendar cell: the day number, a holiday or working-day picture as a static image or
 * an animated GIF, and a background chosen from the settings. It also puts a border on today's
 * date and a grey overlay on days outside the month being viewed. SetImageSettings is the entry
 * point and works out holiday status once through CommonUtil.IsHoliday, so the picture and the
 * background always agree. The grey state is kept in isGray for WeekPage to read.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using HolidayCalender.Classes;
using ImageTools;
using ImageTools.IO.Gif;
using ImageTools.IO;

namespace HolidayCalender.Pages
{
    public partial class DayPage : UserControl
    {
        /// <summary>
        /// True when the cell's month differs from the month of MainPage.mCurrentDate; set on each
        /// SetImageSettings call.
        /// </summary>
        internal bool isGray;

        public DayPage()
        {
            InitializeComponent();
        }

        internal void SetImageSettings(ImageInfo info, DateTime date)
        {
            var isHoliday = CommonUtil.IsHoliday(date);
            X_DayNum.Text = date.Day.ToString();

            if (info.IsGif)
            {
                SetDayGifInfo(info, date, isHoliday);
            }
            else
            {
                SetNormalImg(info, date, isHoliday);

            }

            SetBackGround(isHoliday, info);
            SetBoderAndGray(date);
            
        }

        private void SetBoderAndGray(DateTime date)
        {
            // Compares year, month and day only, so the time of day in either value does not
            // matter.
            var now = DateTime.Now;
            if (date.Year == now.Year && date.Month == now.Month && date.Day == now.Day)
            {
                X_Border.Visibility = Visibility.Visible;
            }
            else
            {
                X_Border.Visibility = Visibility.Collapsed;
            }

            // Reads the main page's month at draw time, so mCurrentDate must already hold the
            // month being drawn. Only the month number is compared, not the year.
            this.isGray = date.Month != MainPage.mMainPage.mCurrentDate.Month;
            X_Gray.Visibility = isGray ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// When IsSelfColor is set, custom colours apply to holidays and working days alike.
        /// Otherwise a transparent background, if chosen, replaces the fixed orange and purple for
        /// both kinds of day.
        /// </summary>
        internal void SetBackGround(bool isHoliday, ImageInfo info)
        {
            if (info.IsSelfColor)
            {
                if (isHoliday)
                {
                    this.LayoutRoot.Background = ColorFactory.GetBrushFromString(info.HolidayColor);
                }
                else
                {
                    this.LayoutRoot.Background = ColorFactory.GetBrushFromString(info.WorkDayColor);
                }
            }
            else
            {
                if (isHoliday)
                {
                    if (info.IsBackroundTransferParent)
                    {
                        this.LayoutRoot.Background = new SolidColorBrush(Colors.Transparent);
                    }
                    else
                    {
                        this.LayoutRoot.Background = new SolidColorBrush(Colors.Orange);
                    }
                }
                else
                {
                    if (info.IsBackroundTransferParent)
                    {
                        this.LayoutRoot.Background = new SolidColorBrush(Colors.Transparent);
                    }
                    else
                    {
                        this.LayoutRoot.Background = new SolidColorBrush(Colors.Purple);
                    }
                }
            }
        }

        internal void SetNormalImg(ImageInfo info, DateTime date, bool isHoliday)
        {
            var imgUri = CommonUtil.GetImgUri(info.ImageType);
            if (!isHoliday)
            {
                // Relies on the file names from CommonUtil.GetImgUri containing Yes; the No
                // variant is the working-day image.
                imgUri = imgUri.Replace("Yes", "No");
            }

            X_DayImage.Source = CommonUtil.GetNormalImgSource(imgUri);
            imgGif.Visibility = Visibility.Collapsed;
            X_DayImage.Visibility = Visibility.Visible;
        }

        internal void SetDayGifInfo(ImageInfo info, DateTime date, bool isHoliday)
        {
            string uriString;

            string imgUri = CommonUtil.GetGifUri(info.GifType);

            if (isHoliday)
            {
                uriString = imgUri;
            }
            else
            {
                uriString = imgUri.Replace("Yes", "No");
            }

            // The GIF decoder is registered on each call, before the ExtendedImage is given its
            // source.
            ImageTools.IO.Decoders.AddDecoder<GifDecoder>();
            ExtendedImage img = new ExtendedImage();
            img.UriSource = new Uri(uriString, UriKind.Relative);

            this.imgGif.Source = img;
            X_DayImage.Visibility = Visibility.Collapsed;
            imgGif.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Assigns only when the height actually differs.
        /// </summary>
        internal void ResetHeight(double height)
        {
            if (this.LayoutRoot.Height != height)
                this.LayoutRoot.Height = height;
        }


    }
}
