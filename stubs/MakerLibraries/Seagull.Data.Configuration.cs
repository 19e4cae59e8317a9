// Stand-in for the maker's managed library namespace Seagull.Data.Configuration: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Data.Configuration
{
    public class FilterVariableInfo { }
    public class QueryPromptEventArgs { }
    public class SAPIDocSegmentDescriptionEventArgs { }
}
