// Stand-in for the maker's managed library namespace Seagull.Data.Formatting: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Data.Formatting
{
    public class DateTimePatternList { }
    public class DateTimeTypeFormatter { }
    public class LegacyFormatterEventArgs { }
    public class NumericTypeFormatter { }
    public class PictureTypeFormatterSettings
    {
        public int PictureFormat { get; set; }
        public int PictureColors { get; set; }
        public int PictureDithering { get; set; }
        public int PictureJPEGQuality { get; set; }
        public int PictureSizing { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int PictureFitToRectangle { get; set; }
        public int PicturePercentageOfOriginalSize { get; set; }
    }
}
