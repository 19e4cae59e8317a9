// Stand-in for the maker's managed library namespace BarTender.Managed.Layout: plain shapes of what 001 calls; host-side answers return defaults.
namespace BarTender.Managed.Layout
{
    public class TablePaginator { }
}
