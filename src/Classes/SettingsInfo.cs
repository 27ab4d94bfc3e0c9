/*
 * Types for the saved display settings: image and GIF choices plus background mode and color
 * strings.
 */
namespace HolidayCalender.Classes
{
    /// <summary>
    /// Values start at 0 so they line up with the picker indexes used in SettingsPage.
    /// </summary>
    public enum ImageType
    {
        QQ=0,
        Frog,
        Bottle,
        Zom,
        Boy,
        MetroSms       
    }

    public enum GifType
    {
        QQ = 0,
        Baozi
    }

    public class SettingsInfo
    {
        public ImageInfo ImageInfos;    
    }

    public class ImageInfo
    {
        public bool IsGif; 
        public ImageType ImageType;
        public GifType GifType;
        public bool IsSelfColor;     
        public bool IsBackroundTransferParent;
        public string WorkDayColor;
        public string HolidayColor;        
    }
}
