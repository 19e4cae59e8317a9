// Stand-in for the maker's managed library namespace Seagull.Services.Licensing.ClientExtensions: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Services.Licensing.ClientExtensions
{
    public class ActiveDirCache
    {
        public static Seagull.Services.Licensing.ClientExtensions.ActiveDirCache Instance { get; } = new Seagull.Services.Licensing.ClientExtensions.ActiveDirCache();
        public bool UpdateEnabled { get; set; }
    }
    public class SRepositorySupport
    {
        public enum PathType { Folder }
    }
}
