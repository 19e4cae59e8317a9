// Stand-in for the maker's managed library namespace Seagull.Data.Databases: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Data.Databases
{
    public class DatabaseCredentialCacheSingleton
    {
        public static Seagull.Data.Databases.DatabaseCredentialCacheSingleton Instance { get; } = new Seagull.Data.Databases.DatabaseCredentialCacheSingleton();
        public void CopyCredentials(object a0, object a1) { }
    }
    public class DatabaseInterface
    {
        public string ServerName { get; set; }
        public bool HasError { get; set; }
        public string FieldStartQuoteChar { get; set; }
        public string FieldEndQuoteChar { get; set; }
        public string ConnectionStringWithoutCredentials { get; set; }
    }
    public class DatabaseInterfaceFactory
    {
        // No database engine runs here: a connection gets an interface that reports an error and quotes fields with brackets.
        public static Seagull.Data.Databases.DatabaseInterface CreateDatabaseInterface(Seagull.Data.XmlSerialization.DatabaseConnectionData connection, Seagull.Data.RecordSetData recordSet) =>
            connection == null ? null : new DatabaseInterface { HasError = true, FieldStartQuoteChar = "[", FieldEndQuoteChar = "]" };
    }
    public class DatabaseSetupDataExtension
    {
        public static Seagull.Data.RecordSetData GetPrimaryRecordSetData(Seagull.Data.XmlSerialization.DatabaseSetupData setup) =>
            setup?.RecordSets != null && setup.RecordSets.Count > 0 ? setup.RecordSets[0] : null;
    }
    public class DataBuilderDatabaseService
    {
        public static Seagull.Data.Databases.DataBuilderDatabaseService Instance { get; } = new Seagull.Data.Databases.DataBuilderDatabaseService();
        public System.IntPtr DocumentOwnerId { get; set; }
        public void CleanupDocumentConnections(bool a0) { }
        public void SetLocalDBServerName(string a0) { }
        public void CleanupOnExit() { }
    }
}
