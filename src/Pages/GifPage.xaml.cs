/*
 * Shows two animated GIFs from the app's files once the page has loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using ImageTools.Controls;
using ImageTools;
using ImageTools.IO.Gif;
using ImageTools.IO;

namespace HolidayCalender.Pages
{
    public partial class GifPage : PhoneApplicationPage
    {
        public GifPage()
        {
            InitializeComponent();
            this.Loaded +=new RoutedEventHandler(GifPage_Loaded);
        }

        private void GifPage_Loaded(object sender, RoutedEventArgs e)
        {
            // The GIF decoder is registered before the images are created so ExtendedImage can
            // decode them; this runs on every Loaded event.
            ImageTools.IO.Decoders.AddDecoder<GifDecoder>();
            ExtendedImage imageNo = new ExtendedImage();
            imageNo.UriSource = new Uri("/Res/Gif/QnoGif.gif", UriKind.Relative);
            imgGif.Source = imageNo;

            ExtendedImage imageYes = new ExtendedImage();
            imageYes.UriSource = new Uri("/Res/Gif/QyesGif.gif", UriKind.Relative);
            imgGifYes.Source = imageYes;
        }
    }
}
