// Stand-in for the native host's Microsoft.VisualC.MFC types that 001 names: opaque structs (the host owns their real layout) and the MFC WinForms events helper.
namespace Microsoft.VisualC.MFC
{
    public unsafe struct ColumnPageWindow { fixed byte _[8]; }
    public unsafe struct ColumnsPageHost { fixed byte _[8]; }
    public class CWinFormsEventsHelper { }
    public unsafe struct DataEntryPageWindow { fixed byte _[8]; }
    public unsafe struct DataSourceWindowHost { fixed byte _[8]; }
    public unsafe struct DropdownPageHost { fixed byte _[8]; }
    public unsafe struct LayoutPageHost { fixed byte _[8]; }
    public unsafe struct MfcAdapterRef { fixed byte _[8]; }
    public unsafe struct MfcWindowHost { fixed byte _[8]; }
    public unsafe struct PathAwareDropDownWindow { fixed byte _[8]; }
    public unsafe struct RfidWindowHost { fixed byte _[8]; }
    public unsafe struct RowsPageHost { fixed byte _[8]; }
    public unsafe struct ScriptWindowHost { fixed byte _[8]; }
}
