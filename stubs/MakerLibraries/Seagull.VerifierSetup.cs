// Stand-in for the maker's managed library namespace Seagull.VerifierSetup: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.VerifierSetup
{
    public class Licensing
    {
        public static bool LookupFeature(TrialFeaturesManager.FeatureId a0, out Seagull.Services.Verifier.Client.FeatureInfo a1) { a1 = default; return default; }
    }
}
