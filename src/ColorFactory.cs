/*
 * Turns hex color text into a Color or SolidColorBrush, accepting an optional leading '#' and
 * adding full opacity when only RGB is given.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace HolidayCalender
{
    public class ColorFactory
    {
        public static Color GetColorFromString(string colorStr)
        {
            if (colorStr.StartsWith("#"))
            {
                colorStr = colorStr.Remove(0, 1);
            }

            // For example, '#FFA500' becomes 'FFFFA500', which gives alpha 255, red 255, green 165
            // and blue 0.
            if (colorStr.Length == 6)  // #3300e8ff  color str len is 8 use arch
            {
                colorStr = "FF" + colorStr;
            }

            colorStr = colorStr.ToUpper();
            var cs = colorStr.ToCharArray();
            // Fewer than eight characters at this point, or any non-hex character, makes the
            // indexing or Convert.ToByte throw.
            byte a = Convert.ToByte(cs[0].ToString() + cs[1].ToString(), 16);
            byte r = Convert.ToByte(cs[2].ToString() + cs[3].ToString(), 16);
            byte g = Convert.ToByte(cs[4].ToString() + cs[5].ToString(), 16);
            byte b = Convert.ToByte(cs[6].ToString() + cs[7].ToString(), 16);

            return Color.FromArgb(a, r, g, b);
        }

        public static SolidColorBrush GetBrushFromString(string colorStr)
        {
            return new SolidColorBrush(GetColorFromString(colorStr));
        }
    }
}
