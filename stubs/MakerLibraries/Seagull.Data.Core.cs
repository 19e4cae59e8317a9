// Stand-in for the maker's managed library namespace Seagull.Data.Core: plain shapes of what 001 calls; host-side answers return defaults; field names are split and joined for real.
namespace Seagull.Data.Core
{
    public enum AliasType { Table, Column, Field }
    // Flags: the code ORs types together and tests them with HasFlag; Any (0) asks for every type.
    [System.Flags] public enum ConnectionType { Any = 0, Text = 1, TextFile = Text, XML = 2, Excel = 4, Excel2007 = 8, SAP = 16, Access = 32, Access2007 = 64, SAPIDoc = 128, Revit = 256 }
    public class DatabaseParser
    {
        // Splits "[RecordSet].[Table].[Column]" (one to three parts, each quoted or bare, the end quote doubled inside
        // a quoted part) into its names from the right; false for an empty name or a quote left open.
        public static bool ParseFieldName(string name, string startQuote, string endQuote, out Seagull.Data.Core.FieldName fieldName)
        {
            fieldName = null;
            if (string.IsNullOrEmpty(name)) return false;
            var parts = new System.Collections.Generic.List<string>();
            int i = 0;
            while (true)
            {
                var part = new System.Text.StringBuilder();
                if (!string.IsNullOrEmpty(startQuote) && string.CompareOrdinal(name, i, startQuote, 0, startQuote.Length) == 0)
                {
                    i += startQuote.Length;
                    while (true)
                    {
                        if (i >= name.Length) return false;
                        if (string.CompareOrdinal(name, i, endQuote, 0, endQuote.Length) != 0) { part.Append(name[i++]); continue; }
                        i += endQuote.Length;
                        if (string.CompareOrdinal(name, i, endQuote, 0, endQuote.Length) != 0) break;
                        part.Append(endQuote);
                        i += endQuote.Length;
                    }
                }
                else
                {
                    while (i < name.Length && name[i] != '.') part.Append(name[i++]);
                }
                parts.Add(part.ToString());
                if (i >= name.Length) break;
                if (name[i] != '.' || parts.Count == 3) return false;
                i++;
            }
            int n = parts.Count;
            fieldName = new FieldName(n > 2 ? parts[n - 3] : null, n > 1 ? parts[n - 2] : null, parts[n - 1], '[', ']') { FieldStartQuoteChar = startQuote, FieldEndQuoteChar = endQuote };
            return true;
        }
        public static Seagull.Data.Core.FieldName ParseFieldName(string name, string startQuote, string endQuote) => ParseFieldName(name, startQuote, endQuote, out var fieldName) ? fieldName : null;
        public static Seagull.Data.Core.FieldName ParseBracketedFieldName(string name) => ParseFieldName(name, "[", "]");
    }
    public class FieldName
    {
        public string TableName { get; set; }
        public string ColumnName { get; set; }
        public Seagull.Data.Core.FieldName ShallowCopy() => (FieldName)MemberwiseClone();
        public string FieldStartQuoteChar { get; set; }
        public string FieldEndQuoteChar { get; set; }
        // A generated column name is a placeholder that shows as "Field <n>".
        const string LocalizablePrefix = "__field__";
        public static string GenerateLocalizableColumnName(int number) => LocalizablePrefix + number;
        public string FullyQualifiedWithQuotesEscaped => string.Join(".", System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(new[] { RecordSetName, TableName, ColumnName }, p => !string.IsNullOrEmpty(p)), p => FieldStartQuoteChar + p.Replace(FieldEndQuoteChar, FieldEndQuoteChar + FieldEndQuoteChar) + FieldEndQuoteChar));
        public bool HasPrimaryKey { get; set; }
        public bool IsPrimaryKey { get; set; }
        public bool SupportsDataUpdate { get; set; }
        public bool HasWritePermissions { get; set; }
        public string RecordSetName { get; set; }
        public string DisplayableColumnName => ColumnName != null && ColumnName.StartsWith(LocalizablePrefix) ? "Field " + ColumnName.Substring(LocalizablePrefix.Length) : ColumnName;
        public FieldName(string recordSetName, string tableName, string columnName, char startQuote, char endQuote)
        {
            RecordSetName = recordSetName; TableName = tableName; ColumnName = columnName;
            FieldStartQuoteChar = startQuote.ToString(); FieldEndQuoteChar = endQuote.ToString();
        }
    }
}
