// Stand-in for the maker's managed library namespace Seagull.Data.TextFileClient: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Data.TextFileClient
{
    public class TextFileDbConnectionStringBuilder
    {
        public bool UsingLocalizableFieldNames { get; set; }
        public TextFileDbConnectionStringBuilder(object a0) { }
        public int FieldSeparation { get; set; }
        public bool FirstRecordIsHeader { get; set; }
        public int FieldCount { get; set; }
    }
}
