// Stand-in for the maker's managed library namespace Seagull.Services.SecuritySettings.Contracts: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Services.SecuritySettings.Contracts
{
    public class ApplicationLoggingElement
    {
        public int Actions { get; set; }
    }
    public class ApplicationSignatureElement
    {
        public int Actions { get; set; }
    }
    public class FilePreviewUtility
    {
        // The stand-in takes a file's own bytes as its preview image.
        public static byte[] GetPreviewFromFile(string a0) => System.IO.File.ReadAllBytes(a0);
    }
    public class Security
    {
        public bool SecurityEnabled { get; set; }
    }
    public enum SecurityApplication { BarTender }
    public class SecurityXmlDoc
    {
        public void Load(string a0) { }
        public bool EncryptWhenSaving { get; set; }
        public System.Collections.Generic.Dictionary<SecurityApplication, ApplicationSignatureElement> DigitalSignatures { get; } = new System.Collections.Generic.Dictionary<SecurityApplication, ApplicationSignatureElement>();
        public System.Collections.Generic.Dictionary<SecurityApplication, ApplicationLoggingElement> Logging { get; } = new System.Collections.Generic.Dictionary<SecurityApplication, ApplicationLoggingElement>();
        public Seagull.Services.SecuritySettings.Contracts.Security Security { get; set; }
        public int Serialize(bool a0) => default;
    }
}
