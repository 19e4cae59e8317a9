// Stand-in for the maker's managed library namespace BarTender.Managed.Controls: plain shapes of what 001 calls; host-side answers return defaults.
namespace BarTender.Managed.Controls
{
    public class DropDownSelectionChangedEventArgs { }
    public class PathAwareDropDown { }
}
