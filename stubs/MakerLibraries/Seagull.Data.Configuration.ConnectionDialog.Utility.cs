// Stand-in for the maker's managed library namespace Seagull.Data.Configuration.ConnectionDialog.Utility: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Data.Configuration.ConnectionDialog.Utility
{
    public class NamedConnectionManager
    {
        public static void ReadNamedConnections(ref System.Collections.Generic.List<Seagull.Data.XmlSerialization.DatabaseConnectionData> a0) { }
    }
}
