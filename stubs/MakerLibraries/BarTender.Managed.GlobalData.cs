// Stand-in for the maker's managed library namespace BarTender.Managed.GlobalData: plain shapes of what 001 calls; host-side answers return defaults.
namespace BarTender.Managed.GlobalData
{
    public delegate void DelegateRefreshGlobalDataFieldCacheNotify();
    public enum EGlobalDataResult { InvalidParameter, Unknown, Success, DatastoreUnavailable }
    public class ErrorActionsSupplementary
    {
        public enum ErrorActionsStateEnum { Unknown, Mixed }
    }
    public class ErrorHandlingPropertyPage { }
    // The datastore client: no datastore runs here, so a probe finds none and every datastore call answers DatastoreUnavailable.
    public class GlobalDataClient
    {
        const BarTender.Managed.GlobalData.EGlobalDataResult NoDatastore = BarTender.Managed.GlobalData.EGlobalDataResult.DatastoreUnavailable;
        public static BarTender.Managed.GlobalData.GlobalDataClient Instance { get; } = new BarTender.Managed.GlobalData.GlobalDataClient();
        public BarTender.Managed.GlobalData.EGlobalDataResult RenameFolder(string a0, string a1) => NoDatastore;
        public BarTender.Managed.GlobalData.DelegateRefreshGlobalDataFieldCacheNotify OnCacheRefreshed { get; set; }
        public void StartWorker() { }
        public BarTender.Managed.GlobalData.EGlobalDataResult DeleteFolderAndContents(string a0, bool a1) => NoDatastore;
        public BarTender.Managed.GlobalData.EGlobalDataResult IsDatastoreAvailable(bool a0) => LastAccessResult = NoDatastore;
        public bool WaitForCacheManagerResume() => default;
        public int FieldCount { get; set; }
        public BarTender.Managed.GlobalData.EGlobalDataResult LastAccessResult { get; set; } = BarTender.Managed.GlobalData.EGlobalDataResult.Unknown;
        public BarTender.Managed.GlobalData.EGlobalDataResult RenameReference(string a0, string a1) => NoDatastore;
        public BarTender.Managed.GlobalData.EGlobalDataResult RemoveAllReferences() => NoDatastore;
        public BarTender.Managed.GlobalData.EGlobalDataResult CreatePath(string a0) => NoDatastore;
        public BarTender.Managed.GlobalData.EGlobalDataResult MoveFolder(string a0, string a1, string a2) => NoDatastore;
        public int FolderCount { get; set; }
        public bool FieldExists(string a0) => default;
        public void StopWorker() { }
        public bool IsClientUpdateSuspended { get; set; }
        public bool TestAndSetConnectionChangeNotify() => default;
        public BarTender.Managed.GlobalData.EGlobalDataResult IsSupportedByCurrentDatabaseVersion() => NoDatastore;
        public BarTender.Managed.GlobalData.EGlobalDataResult RemoveDeadReferences(string a0, object a1) => NoDatastore;
    }
}
