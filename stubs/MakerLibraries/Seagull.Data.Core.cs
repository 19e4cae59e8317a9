// Stand-in for the maker's managed library namespace Seagull.Data.Core: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Data.Core
{
    public enum AliasType { Table, Column, Field }
    public enum ConnectionType { Text, Any, XML, Excel, Excel2007, SAP, Access, Access2007, SAPIDoc, Revit, TextFile }
    public class DatabaseParser
    {
        public static bool ParseFieldName(string a0, string a1, string a2, out Seagull.Data.Core.FieldName a3) { a3 = default; return default; }
        public static Seagull.Data.Core.FieldName ParseFieldName(string a0, string a1, string a2) => default;
        public static Seagull.Data.Core.FieldName ParseBracketedFieldName(string a0) => default;
    }
    public class FieldName
    {
        public string TableName { get; set; }
        public string ColumnName { get; set; }
        public Seagull.Data.Core.FieldName ShallowCopy() => default;
        public string FieldStartQuoteChar { get; set; }
        public string FieldEndQuoteChar { get; set; }
        public static string GenerateLocalizableColumnName(int a0) => default;
        public string FullyQualifiedWithQuotesEscaped { get; set; }
        public bool HasPrimaryKey { get; set; }
        public bool IsPrimaryKey { get; set; }
        public bool SupportsDataUpdate { get; set; }
        public bool HasWritePermissions { get; set; }
        public string RecordSetName { get; set; }
        public string DisplayableColumnName { get; set; }
        public FieldName(object a0, string a1, object a2, char a3, char a4) { }
    }
}
