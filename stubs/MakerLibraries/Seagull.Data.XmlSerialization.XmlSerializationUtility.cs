// Stand-in for the maker's managed library namespace Seagull.Data.XmlSerialization.XmlSerializationUtility: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Data.XmlSerialization.XmlSerializationUtility
{
    public class XmlSerializationUtility
    {
        public static Seagull.Data.XmlSerialization.DatabaseConnectionData GetDatabaseConnectionData(string a0, System.Collections.Generic.List<Seagull.Data.XmlSerialization.DatabaseConnectionData> a1, out Seagull.Data.DatabaseErrorCode a2, out string a3) { a2 = default; a3 = default; return default; }
    }
}
