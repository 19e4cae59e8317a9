// Stand-in for the maker's managed library namespace BarTender.Managed: plain shapes of what 001 calls; host-side answers return defaults.
namespace BarTender.Managed
{
    public class ColumnPropertiesPage { }
    public class DataEntryPropertyPage { }
    public class DataNavigationStrip
    {
        public static int RequiredWidth { get; set; }
    }
    public class HelpUtility
    {
        public static void InitializeHelpPath(string a0) { }
    }
    public class LayoutColumnsEventArgs { }
    public class LayoutColumnsPropertyPage { }
    public class LayoutEventArgs { }
    public class LayoutPropertyPage { }
    public class LayoutRowsEventArgs { }
    public class LayoutRowsPropertyPage { }
    public class ManagedStrings
    {
        // The program's string table: empty until the host loads its strings into it.
        public static System.Collections.Generic.Dictionary<string, string> GetAllStrings() => strings;
        static readonly System.Collections.Generic.Dictionary<string, string> strings = new System.Collections.Generic.Dictionary<string, string>();
    }
    public class RichTextViewManager
    {
        public static RichTextView GetView(string name) => default;
    }
    public class RichTextView
    {
        public float PreferredWidth { get; set; }
        public RichTextViewInfo ViewInfo { get; set; } = new RichTextViewInfo();
        public bool HasImages { get; set; }
    }
    public class RichTextViewInfo
    {
        public float CorrectiveZoomLevel { get; set; }
    }
    public class TableDataPropertyPage { }
}
