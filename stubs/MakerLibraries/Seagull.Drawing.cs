// Stand-in for the maker's managed library namespace Seagull.Drawing: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Drawing
{
    public enum SecurityPermission {  }
    public class Support
    {
        public static void HandleException(System.Exception a0) { }
    }
}
