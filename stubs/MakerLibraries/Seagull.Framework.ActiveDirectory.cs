// Stand-in for the maker's managed library namespace Seagull.Framework.ActiveDirectory: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Framework.ActiveDirectory
{
    public class LocationResolution { }
    public class SecurityManagerMode
    {
        public static void SetRimageMode() { }
    }
}
