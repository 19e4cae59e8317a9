// Stand-in for the maker's managed library namespace Seagull.Librarian: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Librarian
{
    public enum FileSystemPermission { None, Read }
    public class SecurityContext
    {
        public static Seagull.Librarian.SecurityContext Instance { get; } = new Seagull.Librarian.SecurityContext();
        public static void DisableSecurityCaching() { }
        public void BeginTransaction() { }
        public void EndTransaction() { }
        public bool HasPermissions(object a0, object a1, object a2, object a3, object a4, object a5, bool a6, bool a7, object a8) => default;
    }
}
