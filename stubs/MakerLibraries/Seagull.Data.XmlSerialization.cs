// Stand-in for the maker's managed library namespace Seagull.Data.XmlSerialization: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Data.XmlSerialization
{
    public class AliasData
    {
        public string Name { get; set; }
        public string Target { get; set; }
        public Seagull.Data.Core.AliasType Type { get; set; }
    }
    public class DatabaseConnectionData
    {
        public string Name { get; set; }
        public Seagull.Data.Core.ConnectionType Type { get; set; }
        public string ConnectionString { get; set; }
    }
    public class DatabaseSetupData
    {
        public System.Collections.Generic.List<Seagull.Data.XmlSerialization.DatabaseConnectionData> DatabaseConnections { get; set; }
        public System.Collections.Generic.List<Seagull.Data.RecordSetData> RecordSets { get; set; }
    }
}
