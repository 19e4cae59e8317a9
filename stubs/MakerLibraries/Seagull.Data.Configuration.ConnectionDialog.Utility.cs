// Stand-in for the maker's managed library namespace Seagull.Data.Configuration.ConnectionDialog.Utility: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Data.Configuration.ConnectionDialog.Utility
{
    public class NamedConnectionManager
    {
        // No shared named connections are stored on this machine.
        public static void ReadNamedConnections(ref System.Collections.Generic.List<Seagull.Data.XmlSerialization.DatabaseConnectionData> connections) { connections = new System.Collections.Generic.List<Seagull.Data.XmlSerialization.DatabaseConnectionData>(); }
    }
}
