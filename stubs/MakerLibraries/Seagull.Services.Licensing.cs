// Stand-in for the maker's managed library namespace Seagull.Services.Licensing: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Services.Licensing
{
    /// <summary>
    /// The client sets the given timeout as its HTTP send timeout, yet Ping throws
    /// EndpointNotFoundException without sending anything; the collector's start, stop and update
    /// calls do nothing.
    /// </summary>
    [System.ServiceModel.ServiceContract] public interface ILicensingInfoService { [System.ServiceModel.OperationContract] void Ping(); }
    // The licensing service client: the stand-in server refuses every call.
    public class LicensingInfoServiceClient : System.ServiceModel.ClientBase<ILicensingInfoService>
    {
        public LicensingInfoServiceClient(System.TimeSpan timeout) : base(new System.ServiceModel.BasicHttpBinding { SendTimeout = timeout }, new System.ServiceModel.EndpointAddress("http://localhost/LicensingInfoService")) { }
        public void Ping() => throw new System.ServiceModel.EndpointNotFoundException("The licensing service is not available.");
    }
    public class LicensingManagementServiceClient { }
    public class LicensingServiceInfoCollector
    {
        public static Seagull.Services.SecuritySettings.Client.ClientInfo ClientInfo { get; set; }
        public static Seagull.Services.Licensing.LicensingServiceInfoCollector Instance { get; } = new Seagull.Services.Licensing.LicensingServiceInfoCollector();
        public void Start() { }
        public void UpdateKnownServices(int a0) { }
        // No licensing service answers here, so none is known.
        public System.Collections.Generic.List<Seagull.Services.Licensing.LicensingServiceInfoEx> GetKnownLicensingServices() => new System.Collections.Generic.List<Seagull.Services.Licensing.LicensingServiceInfoEx>();
        public void Stop() { }
        public void UpdateKnownService(string a0) { }
    }
    public class LicensingServiceInfoEx
    {
        public SettingInfo SettingInfo { get; set; }
        public Seagull.Services.Licensing.ServiceInfo ServiceInfo { get; set; }
    }
    public class SettingInfo
    {
        public System.Collections.Generic.List<Seagull.License.LicenseInfo> LicenseInfos { get; } = new System.Collections.Generic.List<Seagull.License.LicenseInfo>();
    }
    public class ServiceInfo
    {
        public bool IsLocal { get; set; }
        public bool Running { get; set; }
    }
}
