// Stand-in for the maker's managed library namespace Seagull.BtSystem.Client: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.BtSystem.Client
{
    public class ServerStatelessConnection
    {
        public bool LogMessageXml(string a0) => default;
        public Seagull.BtSystem.IBtPrintJob GetDataService_IBtPrintJob() => default;
        public Seagull.BtSystem.IServerProperties GetDataService_IServerProperties() => default;
        public bool IsDbUpgradeRequired(object a0) => default;
    }
}
