// Stand-in for the maker's managed library namespace Seagull.License: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.License
{
    public class LicenseConstants
    {
        public static bool TryConvertToSupportedEdition(ref int a0) => default;
    }
    // A licence as a licensing service reports it (the stand-in service reports none; only a caller's own data fills one).
    public class LicenseInfo
    {
        public bool IsValid { get; set; }
        public int KeyStatus { get; set; }
        public bool IsPrinterBasedLicense { get; set; }
        public int Edition { get; set; }
        public int Version { get; set; }
        public bool IsProvisional { get; set; }
        public int ProductKeyCode { get; set; }
    }
    public class VerifierInterop { }
}
