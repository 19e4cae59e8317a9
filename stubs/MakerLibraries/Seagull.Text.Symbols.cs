// Stand-in for the maker's managed library namespace Seagull.Text.Symbols: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Text.Symbols
{
    public class SymbolForm { }
}
