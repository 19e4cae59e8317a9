// iTextSharp compatibility layer (stand-in): the iTextSharp 5 names that the program calls, mapped
// onto the served port iTextSharp.LGPLv2.Core. Declared in the global namespace so that
// iTextSharp.text.BaseColor.BLACK resolves also in files that do not import iTextSharp.text.
using iTextSharp.text;

public static class BaseColorCompat
{
    extension(BaseColor)
    {
        public static BaseColor WHITE => BaseColor.White;
        public static BaseColor LIGHT_GRAY => BaseColor.LightGray;
        public static BaseColor GRAY => BaseColor.Gray;
        public static BaseColor DARK_GRAY => BaseColor.DarkGray;
        public static BaseColor BLACK => BaseColor.Black;
        public static BaseColor RED => BaseColor.Red;
        public static BaseColor PINK => BaseColor.Pink;
        public static BaseColor ORANGE => BaseColor.Orange;
        public static BaseColor YELLOW => BaseColor.Yellow;
        public static BaseColor GREEN => BaseColor.Green;
        public static BaseColor MAGENTA => BaseColor.Magenta;
        public static BaseColor CYAN => BaseColor.Cyan;
        public static BaseColor BLUE => BaseColor.Blue;
    }
}
