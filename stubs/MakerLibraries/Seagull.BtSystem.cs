// Stand-in for the maker's managed library namespace Seagull.BtSystem: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.BtSystem
{
    public interface IBtGlobalData { }
    public interface IBtPrintJob
    {
        void LogLabelImage(System.Guid a0, byte[] a1, string a2, int a3, int a4, bool a5, object a6);
        void StartPrintJobMonitor(long a0, System.Guid a1, string a2, string a3, string a4, string a5, string a6, string a7, int a8, System.Guid a9, string a10, uint a11, string a12, bool a13, string a14, bool a15);
    }
    public interface IDataServices
    {
        Seagull.BtSystem.IServerProperties GetProperties();
        Seagull.BtSystem.IMessageLog GetMessageLog();
        Seagull.BtSystem.IBtPrintJob GetBtPrintJob();
        Seagull.BtSystem.IBtGlobalData GetBtGlobalData();
    }
    public interface IMessageLog { }
    public interface IServerProperties
    {
        bool IsDbUpgradeRequired(object a0);
        int GetServiceProperties(bool a0, int a1, object a2);
    }
    public class Settings
    {
        public object IpcChannelConnectionTimeout { get; set; }
        public string IpcPortDataService { get; set; }
        public string DataServiceSingleton { get; set; }
        public bool SystemDbIsSetup { get; set; }
    }
    public class XmlDataService
    {
        public static Seagull.BtSystem.XmlDataService Deserialize(object a0) => default;
        public Seagull.BtSystem.Settings Settings { get; set; }
    }
}
