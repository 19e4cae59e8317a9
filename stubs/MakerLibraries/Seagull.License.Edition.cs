// Stand-in for the maker's managed library namespace Seagull.License.Edition: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.License.Edition
{
    public enum EditionLevel {  }
    // OEM licence data: never valid here.
    public class OemData
    {
        public static Seagull.License.Edition.OemData Instance { get; } = new Seagull.License.Edition.OemData();
        public bool IsValid { get; }
    }
}
