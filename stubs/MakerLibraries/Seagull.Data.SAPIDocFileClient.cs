// Stand-in for the maker's managed library namespace Seagull.Data.SAPIDocFileClient: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Data.SAPIDocFileClient
{
    public class MultilineRule { }
    public class SimpleRule { }
}
