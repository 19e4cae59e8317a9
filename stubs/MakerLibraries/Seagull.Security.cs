// Stand-in for the maker's managed library namespace Seagull.Security: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Security
{
    /// <summary>
    /// SecurityManager.Instance answers each query with false or null, and
    /// RefreshEditionInformation does nothing.
    /// </summary>
    public class EncryptionKey { }
    public class SecurityManager
    {
        public static Seagull.Security.SecurityManager Instance { get; } = new Seagull.Security.SecurityManager();
        public static bool InteractiveSession { get; set; }
        public Seagull.Security.EncryptionKey GetActiveFormatEncryptionKey() => default;
        public bool GetEncryptLabelFormats() => default;
        public bool AllowLoginOverride { get; }
        public System.Collections.ObjectModel.ReadOnlyCollection<Seagull.Security.EncryptionKey> GetFormatEncryptionKeys() => default;
        public bool HasPotentialPermission(Seagull.Security.SecurityPermission a0, bool a1) => default;
        public nint ParentWindow { get; set; }
        public void RefreshEditionInformation() { }
    }
    public enum SecurityPermission { }
}
