// Stand-in for the maker's managed library namespace BarTender.Managed.DataTypes: plain shapes of what 001 calls; host-side answers return defaults.
namespace BarTender.Managed.DataTypes
{
    public class DataTypePropertiesPage { }
    public class WindowWrapper
    {
        public WindowWrapper(System.IntPtr a0) { }
    }
}
