// Stand-in for the maker's managed library namespace BarTender.Managed.CornerOptions: plain shapes of what 001 calls; host-side answers return defaults.
namespace BarTender.Managed.CornerOptions
{
    public class CornerInfo
    {
        public BarTender.Managed.CornerOptions.CornerType CornerType { get; set; }
        public int WidthEqualsHeight { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
    public class CornerType { }
}
