// Stand-in for the maker's managed library namespace Seagull.Wpf: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Wpf
{
    public class DataEntryItemValuesPropertyPage { }
    public class ThemeApplicator
    {
        public static void ApplyTheme(BarTender.Managed.Layers.LayerList a0) { }
    }
}
