// Stand-in for the maker's managed library namespace Seagull.Services.SecuritySettings.Client: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Services.SecuritySettings.Client
{
    /// <summary>
    /// Security client shapes: SecurityManager.Instance reports security off, gives null XML and
    /// keys, and ignores window and write calls.
    /// </summary>
    public class ClientInfo
    {
        public string UserName { get; set; }
        public string UserSid { get; set; }
        public Seagull.Services.SecuritySettings.Contracts.SecurityApplication ApplicationID { get; set; }
    }
    public class SecurityManager
    {
        public static Seagull.Services.SecuritySettings.Client.SecurityManager Instance { get; } = new Seagull.Services.SecuritySettings.Client.SecurityManager();
        public string GetSecurityXmlDocument() => default;
        public bool IsSecurityEnabled() => default;
        public bool GetEncryptLabelFormats() => default;
        public System.Collections.ObjectModel.ReadOnlyCollection<Seagull.Services.Licensing.Contracts.EncryptionKey> GetFormatEncryptionKeys() => default;
        public bool HasPotentialPermission(object a0, bool a1) => default;
        public void RefreshEditionInformation() { }
        public bool AllowLoginOverride() => default;
        public void AddParentWindowToStack(System.IntPtr a0) { }
        public void RemoveParentWindow(System.IntPtr a0) { }
        public void WriteUpdatedSecurityXmlDocument(string a0, object a1) { }
    }
    public class UnmanagedClientSupport { }
}
