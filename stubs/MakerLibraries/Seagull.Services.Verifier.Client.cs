// Stand-in for the maker's managed library namespace Seagull.Services.Verifier.Client: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Services.Verifier.Client
{
    public class FeatureInfo
    {
        public Seagull.License.Edition.EditionLevel Level { get; set; }
        public bool IsRImage { get; set; }
    }
}
