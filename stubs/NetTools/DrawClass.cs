// Stand-in for the maker's NetTools drawing and language helpers, which can't be had here.
using System.Drawing;
using System.Globalization;

namespace NetTools
{
    public class DrawClass
    {
        /// <summary>Fills the box with back, then draws s in it with fore.</summary>
        public static void WinDrawText(Graphics g, int x, int y, int width, int height, string s, Color fore, Color back, Font font, StringFormat format)
        {
            gcls(g, new Rectangle(x, y, width, height), back);
            using (Brush b = new SolidBrush(fore))
                g.DrawString(s, font, b, new RectangleF(x, y, width, height), format);
        }

        public static void gcls(Graphics g, int x1, int y1, int x2, int y2, Color c)
        {
            gcls(g, Rectangle.FromLTRB(x1, y1, x2, y2), c);
        }

        public static void gcls(Graphics g, Rectangle r, Color c)
        {
            using (Brush b = new SolidBrush(c))
                g.FillRectangle(b, r);
        }
    }

    public class Tools
    {
        public static bool IsLangKorean()
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ko";
        }

        public static bool IsLangChinese()
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh";
        }
    }
}
