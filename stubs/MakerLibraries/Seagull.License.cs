// Stand-in for the maker's managed library namespace Seagull.License: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.License
{
    public class LicenseConstants
    {
        public static bool TryConvertToSupportedEdition(ref int a0) => default;
    }
    // A licence as the licensing service reports it (read-only; the stand-in service reports none).
    public class LicenseInfo
    {
        public bool IsValid { get; }
        public int KeyStatus { get; }
        public bool IsPrinterBasedLicense { get; }
        public int Edition { get; }
        public int Version { get; }
        public bool IsProvisional { get; }
        public int ProductKeyCode { get; }
    }
    public class VerifierInterop { }
}
