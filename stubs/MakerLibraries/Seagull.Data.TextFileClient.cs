// Stand-in for the maker's managed library namespace Seagull.Data.TextFileClient: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Data.TextFileClient
{
    // Reads the text-file settings from the keys of the connection string.
    public class TextFileDbConnectionStringBuilder : System.Data.Common.DbConnectionStringBuilder
    {
        public TextFileDbConnectionStringBuilder(string connectionString) { ConnectionString = connectionString ?? ""; }
        object Get(string key, object none) => TryGetValue(key, out var value) ? value : none;
        public bool UsingLocalizableFieldNames { get => System.Convert.ToBoolean(Get(nameof(UsingLocalizableFieldNames), false)); set => this[nameof(UsingLocalizableFieldNames)] = value; }
        public int FieldSeparation { get => System.Convert.ToInt32(Get(nameof(FieldSeparation), 0)); set => this[nameof(FieldSeparation)] = value; }
        public bool FirstRecordIsHeader { get => System.Convert.ToBoolean(Get(nameof(FirstRecordIsHeader), false)); set => this[nameof(FirstRecordIsHeader)] = value; }
        public int FieldCount { get => System.Convert.ToInt32(Get(nameof(FieldCount), 0)); set => this[nameof(FieldCount)] = value; }
    }
}
