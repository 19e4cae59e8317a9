// Stand-in for the maker's managed library namespace Seagull.Data.XmlSerialization.XmlSerializationUtility: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Data.XmlSerialization.XmlSerializationUtility
{
    public class XmlSerializationUtility
    {
        // The connection of that name in the list, or null.
        public static Seagull.Data.XmlSerialization.DatabaseConnectionData GetDatabaseConnectionData(string name, System.Collections.Generic.List<Seagull.Data.XmlSerialization.DatabaseConnectionData> connections, out Seagull.Data.DatabaseErrorCode errorCode, out string errorContext)
        {
            errorCode = null;
            errorContext = "";
            return connections?.Find(c => c.Name == name);
        }
    }
}
