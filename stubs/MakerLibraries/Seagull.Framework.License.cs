// Stand-in for the maker's managed library namespace Seagull.Framework.License: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Framework.License
{
    // The licence a product reports: not valid and not licensed until the product's own licence code sets it.
    public class LicenseBase
    {
        public virtual void Dispose() { }
        public bool IsValid { get; protected set; }
        public Seagull.Framework.License.LicenseConstants.Edition Edition { get; protected set; }
        public Seagull.Framework.License.LicenseConstants.ActivationState ActivationState { get; protected set; }
        public bool IsTrial { get; protected set; }
        public bool IsTrialExpired { get; protected set; }
        public int TrialDaysRemaining { get; protected set; }
        public string SerialNumber { get; protected set; }
        public int TrialNumber { get; protected set; }
    }
    public class LicenseConstants
    {
        public static string GetSerialNumberFromRegistry() => default;
        public static int GetTrialNumberFromRegistry() => default;
        public enum Edition { Evaluation }
        public enum ActivationState { Pending }
    }
}
