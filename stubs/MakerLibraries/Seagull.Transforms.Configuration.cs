// Stand-in for the maker's managed library namespace Seagull.Transforms.Configuration: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Transforms.Configuration
{
    public class CharacterFilterTransformForm { }
}
