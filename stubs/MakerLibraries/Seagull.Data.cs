// Stand-in for the maker's managed library namespace Seagull.Data: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Data
{
    public class BartenderData
    {
        public static void Initialize(string a0, string a1) { }
    }
    public class DatabaseErrorCode { }
    public class FieldData
    {
        public string Name { get; set; }
        public int Type { get; set; }
        public int XmlRepeatingRule { get; set; }
        public int SAPIDocConcatenation { get; set; }
        public int SAPIDocSelectionRule { get; set; }
    }
    public class MultiRecordSetData : RecordSetData
    {
        public System.Collections.Generic.List<Seagull.Data.RecordSetData> RecordSets { get; set; } = new System.Collections.Generic.List<Seagull.Data.RecordSetData>();
    }
    public class QueryDataInfo
    {
        public string OpenBrace { get; set; }
        public BarTender.Managed.ConditionalPrinting.DbOperator Operator { get; set; }
    }
    public class RecordSet { }
    public class RecordsPerItemData
    {
        public int Max { get; set; }
    }
    [System.Xml.Serialization.XmlInclude(typeof(MultiRecordSetData))]
    public class RecordSetData
    {
        public string Name { get; set; }
        public RecordsPerItemData RecordsPerItemData { get; set; }
        public System.Collections.Generic.List<Seagull.Data.FieldData> LastKnownSchemaFieldList { get; set; }
        public string Connection { get; set; }
        public System.Collections.Generic.List<Seagull.Data.XmlSerialization.AliasData> AliasList { get; set; }
        public Seagull.Data.SelectCommand SelectCommand { get; set; }
    }
    public class SelectCommand
    {
        public bool Custom { get; set; }
        public string Command { get; set; }
    }
}
