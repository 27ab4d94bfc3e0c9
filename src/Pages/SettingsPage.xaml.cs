/*
 * Lets the user edit the calendar's image and color settings with a live preview, and writes them
 * back when the page unloads. On first load it copies the shared ImageInfo from MainPage into the
 * controls and then wires change handlers. Each change rebuilds an ImageInfo from the controls
 * through GetNewSettingsInfo and redraws two pairs of sample DayPage controls. Typed colors are
 * checked as hex text, and the isColorVilidate flag decides whether they are used. On unload the
 * rebuilt ImageInfo replaces the shared one, MainPage redraws, and the whole SettingsInfo is
 * stored under MainPage.SettingsName.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using HolidayCalender.Classes;
using ImageTools.Controls;
using ImageTools.IO.Gif;
using Microsoft.Phone.Tasks;

namespace HolidayCalender.Pages
{
    public partial class SettingsPage : PhoneApplicationPage
    {
        public SettingsPage()
        {
            InitializeComponent();       

            this.Loaded +=new RoutedEventHandler(SettingsPage_Loaded);
            this.Unloaded += new RoutedEventHandler(SettingsPage_Unloaded);          
        }

        /// <summary>
        /// Guards the one-time setup, because Loaded can fire again whenever the page re-enters the
        /// visual tree; without it the handlers would be attached twice.
        /// </summary>
        private bool HasLoaded=false;
        /// <summary>
        /// Settings as they were when the page opened; the stored colors fall back to these when
        /// the typed text is invalid or custom color is off.
        /// </summary>
        private ImageInfo mImageInfo;
        /// <summary>
        /// True when both color boxes hold valid hex text; X_WorkTxtBox_TextChanged sets it and
        /// GetNewSettingsInfo reads it.
        /// </summary>
        private bool isColorVilidate;

        void SettingsPage_Loaded(object sender, RoutedEventArgs e)
        {
            if (!HasLoaded)
            {
                // Reads MainPage.mMainPage, so the main page must already exist and hold a
                // SettingsInfo whose ImageInfos is not null.
                mImageInfo = MainPage.mMainPage.mSettingsInfo.ImageInfos;
                InitPageInfo(mImageInfo);
                SetEgImg(mImageInfo);
                // Hides the day number on the four sample cells, so they show only the image and
                // background.
                this.X_yes.X_DayNum.Visibility = System.Windows.Visibility.Collapsed;
                this.X_No.X_DayNum.Visibility = System.Windows.Visibility.Collapsed;
                this.X_yes1.X_DayNum.Visibility = System.Windows.Visibility.Collapsed;
                this.X_No1.X_DayNum.Visibility = System.Windows.Visibility.Collapsed;
                // Starts as valid because the text boxes are filled before their TextChanged
                // handlers are attached, so no check has run yet.
                isColorVilidate = true;              
                this.HasLoaded = true;
            }
        }

        /// <summary>
        /// 初始化页面参数
        /// </summary>
        /// <param name="info"></param>
        private void InitPageInfo(ImageInfo info)
        {
            this.X_GifRadioBtn.IsChecked = info.IsGif;
            this.X_NormalImageRadioBtn.IsChecked = !info.IsGif;
            // Exactly one background option gets checked: custom color takes precedence over
            // transparent, and the preset background is the fallback.
            if (info.IsSelfColor)
            {
                this.X_SelfBackground.IsChecked = true;
            }
            else if (info.IsBackroundTransferParent)
            {
                this.X_Transferparent.IsChecked = true;
            }
            else
            {
                this.X_PreBackground.IsChecked = true;
            }                      
            // Null stored colors show the defaults FFA500 and 800080. These defaults reach the
            // saved settings only when custom color is on, because GetNewSettingsInfo otherwise
            // keeps the stored values.
            this.X_HolidayTxtBox.Text = info.HolidayColor??"FFA500";
            this.X_WorkTxtBox.Text = info.WorkDayColor ?? "800080";
            // Picker indexes equal the enum values, so the picker items must stay in the same
            // order as ImageType and GifType.
            this.X_ImagePicker.SelectedIndex = (int)info.ImageType;
            // Handlers are attached only after the initial values are set, so filling the controls
            // doesn't trigger preview rebuilds. The pickers, the radio buttons and the background
            // buttons each share one handler per kind.
            this.X_ImagePicker.SelectionChanged +=new SelectionChangedEventHandler(X_ImagePicker_SelectionChanged);
            this.X_GifImagePicker.SelectedIndex = (int)info.GifType;
            this.X_GifImagePicker.SelectionChanged += new SelectionChangedEventHandler(X_ImagePicker_SelectionChanged);

            this.X_GifRadioBtn.Checked += new RoutedEventHandler(X_GifRadioBtn_Checked);
            this.X_NormalImageRadioBtn.Checked+=new RoutedEventHandler(X_GifRadioBtn_Checked);

            this.X_WorkTxtBox.TextChanged += new TextChangedEventHandler(X_WorkTxtBox_TextChanged);
            this.X_HolidayTxtBox.TextChanged += new TextChangedEventHandler(X_WorkTxtBox_TextChanged);
            this.X_SelfBackground.Click += new RoutedEventHandler(X_SelfBackground_Click);
            this.X_Transferparent.Click += new RoutedEventHandler(X_SelfBackground_Click);
            this.X_PreBackground.Click += new RoutedEventHandler(X_SelfBackground_Click);
        }

        /// <summary>
        /// 值变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void X_ImagePicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ResetImgAfterChanged();
        }

        void X_SelfBackground_Click(object sender, RoutedEventArgs e)
        {
            ResetImgAfterChanged();
        }

        void SettingsPage_Unloaded(object sender, RoutedEventArgs e)
        {
            bool isChanged = true;
            if (isChanged)
            {
                // The new ImageInfo is assigned before ReSetCalenderAfterSettingsChanged so the
                // redraw reads it. The whole SettingsInfo, not just ImageInfos, is then stored
                // under MainPage.SettingsName.
                MainPage.mMainPage.mSettingsInfo.ImageInfos = GetNewSettingsInfo();
                MainPage.mMainPage.ReSetCalenderAfterSettingsChanged();
                StorageUtil.AddOrUpdateStoragInfo(MainPage.mMainPage.mSettingsInfo, MainPage.SettingsName);
            }
        }

        /// <summary>
        /// 是否需要更新
        /// </summary>
        /// <returns></returns>
        private bool IsSettingsChanged()
        {
            bool ret = false;
            if (this.X_GifRadioBtn.IsChecked.Value != mImageInfo.IsGif)
            {
                ret = true;
            }
            else
            {
                if (this.X_NormalImageRadioBtn.IsChecked.Value)
                {
                    if ((int)mImageInfo.ImageType != this.X_ImagePicker.SelectedIndex)
                    {
                        ret = true;
                    }
                }
                else
                {
                    if (this.X_GifRadioBtn.IsChecked.Value && (int)mImageInfo.GifType != this.X_GifImagePicker.SelectedIndex)
                    {
                        ret = true;
                    }
                }
            }

            if (isColorVilidate)
            {
                if (mImageInfo.IsSelfColor != this.X_SelfBackground.IsChecked.Value)
                {
                    ret = true;
                }                
                 else if (mImageInfo.IsBackroundTransferParent != this.X_Transferparent.IsChecked.Value)
                {
                    ret = true;
                }
                else if (this.X_WorkTxtBox.Text != mImageInfo.WorkDayColor || this.X_HolidayTxtBox.Text != mImageInfo.HolidayColor)
                {
                    ret = true;
                }
            }
          
            return ret;
        }

        /// <summary>
        /// 获取新设置
        /// </summary>
        /// <returns></returns>
        private ImageInfo GetNewSettingsInfo()
        {
            // Builds a fresh ImageInfo from the controls, so mImageInfo itself is not modified
            // here.
            ImageInfo info = new ImageInfo();
            info.IsGif = this.X_GifRadioBtn.IsChecked.Value;
            info.ImageType = GetImgType();
            info.GifType = GetGifType();
            info.IsSelfColor = this.X_SelfBackground.IsChecked.Value;
            info.IsBackroundTransferParent = this.X_Transferparent.IsChecked.Value;
            // Colors start as the values held when the page opened, and typed text replaces them
            // only when custom color is chosen and both boxes are valid. For example, with the
            // preset background and the holiday box set to 00FF00, the stored holiday color is
            // kept.
            info.HolidayColor = mImageInfo.HolidayColor;
            info.WorkDayColor = mImageInfo.WorkDayColor;
            if (info.IsSelfColor&&isColorVilidate)
            {
                info.HolidayColor = this.X_HolidayTxtBox.Text;
                info.WorkDayColor = this.X_WorkTxtBox.Text;
            }
            
            return info;
        }

        /// <summary>
        /// 获取动态图片
        /// </summary>
        /// <returns></returns>
        private GifType GetGifType()
        {
            // Only index 1 maps to Baozi; every other index, including -1 for no selection, gives
            // QQ.
            GifType type = GifType.QQ;
            int index = this.X_GifImagePicker.SelectedIndex;
            if (index == 1)
            {
                type = GifType.Baozi;
            }
            return type;
        }

        /// <summary>
        /// 获取图片类型
        /// </summary>
        /// <returns></returns>
        private ImageType GetImgType()
        {
            ImageType type = ImageType.QQ;
            int index=this.X_ImagePicker.SelectedIndex;
            // Indexes 0 to 5 map one-to-one onto ImageType; any other index, such as -1, leaves
            // the QQ default.
            switch (index)
            {
                case 0:
                    type = ImageType.QQ;
                    break;
                case 1:
                    type = ImageType.Frog;
                    break;
                case 2:
                    type = ImageType.Bottle;
                    break;
                case 3:
                    type = ImageType.Zom;
                    break;
                case 4:
                    type = ImageType.Boy;
                    break;
                case 5:
                    type = ImageType.MetroSms;
                    break;
            }

            return type;
        }

        void X_GifRadioBtn_Checked(object sender, RoutedEventArgs e)
        {
            ResetImgAfterChanged();
        }

        /// <summary>
        /// The preview is built from an ImageInfo rebuilt from the controls rather than from
        /// mImageInfo, so the samples show edits that are not yet saved.
        /// </summary>
        private void ResetImgAfterChanged()
        {
            ImageInfo info = GetNewSettingsInfo();
            SetEgImg(info);
        }

        private void SetEgImg(ImageInfo info)
        {
            // Both sample pairs are refreshed with the same info; in each pair the first control
            // gets the flag true and the second gets false.
            SetImgStyle(this.X_yes, this.X_No, info);
            SetImgStyle(this.X_yes1, this.X_No1, info);            
        }

        private void SetImgStyle(DayPage yes, DayPage no, ImageInfo info)
        {
            // Reads the radio button rather than info.IsGif; the two agree because
            // GetNewSettingsInfo copies IsGif from this button and InitPageInfo sets the button
            // from the stored value.
            if (this.X_GifRadioBtn.IsChecked.Value)
            {
                // Both samples use MainPage's mCurrentDate, so the preview follows the date held
                // by the main page.
                yes.SetDayGifInfo(info, MainPage.mMainPage.mCurrentDate, true);
                no.SetDayGifInfo(info, MainPage.mMainPage.mCurrentDate, false);
            }
            else
            {
                yes.SetNormalImg(info,MainPage.mMainPage.mCurrentDate,true);
                no.SetNormalImg(info,MainPage.mMainPage.mCurrentDate,false);
            }

            yes.SetBackGround(true, info);
            no.SetBackGround(false, info);          
        }

        private void SendButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens the phone's mail composer with a fixed recipient and subject, and the user
            // still sends the message from there.
            EmailComposeTask emailComposeTask = new EmailComposeTask();

            emailComposeTask.To = "feedback@calendar-app.example";
            emailComposeTask.Subject = "2012放假安排时间表 反馈";
            emailComposeTask.Show();
        }
   
        /// <summary>
        /// 背景颜色修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void X_WorkTxtBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Both boxes share this handler, so each edit re-checks both boxes. The work-day box
            // is checked first, and X_Tip shows only the first failure.
            isColorVilidate = true;

            if (!IsInputColorValidate(this.X_WorkTxtBox.Text))
            {
                this.X_Tip.Text = "工作日背景色不符合规范，Eg: FFA500。字符为数字或者A-F字母";
                isColorVilidate = false;
            }
            else if (!IsInputColorValidate(this.X_HolidayTxtBox.Text))
            {
                this.X_Tip.Text = "休息日背景色不符合规范，Eg: FFA500。字符为数字或者A-F字母";
                isColorVilidate = false;
            }

            // On failure the tip stays and the preview isn't redrawn. Because isColorVilidate is
            // false, GetNewSettingsInfo then keeps the previous colors.
            if (isColorVilidate)
            {               
                this.X_Tip.Text = string.Empty;
                ResetImgAfterChanged();
            }
         }

        /// <summary>
        /// 输入颜色是否符合规范
        /// </summary>
        /// <param name="colorStr"></param>
        /// <returns></returns>
        private bool IsInputColorValidate(string colorStr)
        {
            try
            {
                // Accepts only 6 or 8 characters with no leading '#'. For example, '#FFA500' has 7
                // characters and is rejected, whereas ColorFactory strips the '#'.
                if (colorStr.Length != 6 && colorStr.Length != 8)
                {
                    return false;
                }

                colorStr = colorStr.ToUpper();
                var cs = colorStr.ToCharArray();
                // Each pair is parsed as hex, and a non-hex character makes Convert.ToByte throw,
                // which the catch turns into false. For example, 'FFA50G' fails on its last pair.
                byte r = Convert.ToByte(cs[0].ToString() + cs[1].ToString(), 16);
                if (!IsByteVilidate(r))
                {
                    return false;
                }

                byte g = Convert.ToByte(cs[2].ToString() + cs[3].ToString(), 16);
                if (!IsByteVilidate(g))
                {
                    return false;
                }

                byte b = Convert.ToByte(cs[4].ToString() + cs[5].ToString(), 16);
                if (!IsByteVilidate(b))
                {
                    return false;
                }

                // With 8 characters the fourth pair is parsed as well, so every character must be
                // a hex digit.
                if (colorStr.Length == 8)
                {
                    byte last = Convert.ToByte(cs[6].ToString() + cs[7].ToString(), 16);
                    if (!IsByteVilidate(last))
                    {
                        return false;
                    }
                }

                return true;
            }
            catch 
            {
                return false;
            }
        }
        private bool IsByteVilidate(byte b)
        {
            if (b < 0 || b > 255)
            {
                return false;
            }
            return true;
        }
    }
}
