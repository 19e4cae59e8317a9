/*
 * Exercises Module1's global data wrappers with no datastore running. Argument checks answer
 * InvalidParameter before the datastore is touched. Calls that pass the checks answer
 * DatastoreUnavailable. LastAccessResult on GlobalDataClient.Instance is shared state, and the
 * tests set it directly to decide whether GetLastAccessResult probes again.
 */
using BarTender.Managed.GlobalData;
using Xunit;

// Module1: the global data wrappers check their names, then probe the datastore when its state is
// unknown; no datastore runs here.
public unsafe class Module1GlobalDataTests
{
    static EGlobalDataResult Rename(string oldName, string newName)
    {
        // Both names go to the rename as native strings and are freed once the result is in hand.
        NativeStringRef oldText = NativeText.From(oldName), newText = NativeText.From(newName);
        EGlobalDataResult result = Module1.RenameDataReference(&oldText, &newText);
        NativeText.Free(ref oldText);
        NativeText.Free(ref newText);
        return result;
    }

    [Fact]
    public void ARenameIsCheckedThenProbesTheUnknownDatastore()
    {
        GlobalDataClient client = GlobalDataClient.Instance;
        client.LastAccessResult = EGlobalDataResult.Unknown;
        // An empty old name, or a new name equal to the old one, is refused at once and leaves
        // LastAccessResult at Unknown.
        Assert.Equal(EGlobalDataResult.InvalidParameter, Rename("", "Serial"));
        Assert.Equal(EGlobalDataResult.InvalidParameter, Rename("Serial", "Serial"));
        Assert.Equal(EGlobalDataResult.Unknown, client.LastAccessResult);

        // A valid rename gets through to the datastore, and the failure is stored in
        // LastAccessResult.
        Assert.Equal(EGlobalDataResult.DatastoreUnavailable, Rename("Serial", "Lot"));
        Assert.Equal(EGlobalDataResult.DatastoreUnavailable, client.LastAccessResult);

        // A known state is not probed again.
        client.LastAccessResult = EGlobalDataResult.Success;
        // A known result is returned as stored. Only Unknown triggers a probe, which here answers
        // DatastoreUnavailable.
        Assert.Equal(EGlobalDataResult.Success, Module1.GetLastAccessResult());
        client.LastAccessResult = EGlobalDataResult.Unknown;
        Assert.Equal(EGlobalDataResult.DatastoreUnavailable, Module1.GetLastAccessResult());
    }

    [Fact]
    public void EmptyNamesAreInvalidBeforeTheDatastoreIsAsked()
    {
        NativeStringRef empty = NativeText.From(""), folder = NativeText.From("Lots");
        Assert.Equal(EGlobalDataResult.InvalidParameter, Module1.DeleteFolderAndContents(&empty, false));
        Assert.Equal(EGlobalDataResult.InvalidParameter, Module1.CreateDataPath(&empty));
        Assert.Equal(EGlobalDataResult.InvalidParameter, Module1.RenameDataFolder(&folder, &empty));
        Assert.Equal(EGlobalDataResult.InvalidParameter, Module1.MoveDataFolder(&empty, &empty, &folder));
        Assert.Equal(EGlobalDataResult.InvalidParameter, Module1.MoveDataFolder(&folder, &folder, &empty));
        // DataFieldExists answers false both for an empty name and for a real one with the flag
        // set.
        Assert.False(Module1.DataFieldExists(&empty, false));
        Assert.False(Module1.DataFieldExists(&folder, true));
        // MoveDataFolder accepts an empty first argument. Only an empty second or third argument
        // is refused, so this call reaches the datastore.
        Assert.Equal(EGlobalDataResult.DatastoreUnavailable, Module1.MoveDataFolder(&empty, &folder, &folder));
        NativeText.Free(ref empty);
        NativeText.Free(ref folder);
    }

    [Fact]
    public void ErrorCodesPickTheirMessageWithOrWithoutTheRepository()
    {
        // The message id depends on the code and the flag. For -45 the flag chooses 16537 over
        // 16558, and for -1 it chooses 16533 over 16534. Success gives 7378 and -100 gives 2046.
        Assert.Equal(16553u, Module1.GetErrorMessageId((EGlobalDataResult)(-13), false));
        Assert.Equal(16548u, Module1.GetErrorMessageId((EGlobalDataResult)(-3), true));
        Assert.Equal(16558u, Module1.GetErrorMessageId((EGlobalDataResult)(-45), false));
        Assert.Equal(16537u, Module1.GetErrorMessageId((EGlobalDataResult)(-45), true));
        Assert.Equal(16534u, Module1.GetErrorMessageId((EGlobalDataResult)(-1), false));
        Assert.Equal(16533u, Module1.GetErrorMessageId((EGlobalDataResult)(-1), true));
        Assert.Equal(7378u, Module1.GetErrorMessageId(EGlobalDataResult.Success, false));
        Assert.Equal(2046u, Module1.GetErrorMessageId((EGlobalDataResult)(-100), true));
    }
}
