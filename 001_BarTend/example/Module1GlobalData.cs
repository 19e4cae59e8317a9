/*
 * Renames a global data field through native strings. It prints the datastore's last access result
 * before and after, the message id for the result, and whether the old name still exists. Both
 * native strings are freed at the end.
 */
using System;
using BarTender.Managed.GlobalData;

static partial class Program
{
    // Module1: global data. globaldata <old field name> <new field name>
    static unsafe void GlobalData(string[] args)
    {
        NativeStringRef oldName = NativeText.From(args[0]), newName = NativeText.From(args[1]);
        Console.WriteLine($"datastore before: {GlobalDataClient.Instance.LastAccessResult}");
        EGlobalDataResult result = Module1.RenameDataReference(&oldName, &newName);
        Console.WriteLine($"rename {args[0]} to {args[1]}: {result}, message {Module1.GetErrorMessageId(result, false)}; datastore now {Module1.GetLastAccessResult()}; field {args[0]} exists {Module1.DataFieldExists(&oldName, true)}");
        NativeText.Free(ref oldName);
        NativeText.Free(ref newName);
    }
}
