// Stand-in for the maker's managed library namespace Seagull.Librarian.Core: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Librarian.Core
{
    public interface IVaultSecurityContext { }
    public class Vault
    {
        public static Seagull.Librarian.Core.IVaultSecurityContext GetSecurityContext() => default;
        public static void Rename(string a0, string a1, string a2) { }
        public static void Delete(string a0, string a1) { }
        // No vault server runs here: connecting fails as a refused connection would.
        public static void Connect() => throw new System.Net.Sockets.SocketException(10061);
    }
}
