/*
 * Connects native dialog and wizard code to managed licensing and security services. Licensing
 * discovery goes through the shared LicensingServiceInfoCollector singleton. The collector gets a
 * client identity and is started, then refreshed in full or per server, queried for the local
 * service or for license/service pairs, and stopped. Managed objects handed to native code travel
 * as GCHandle values stored in the first eight bytes of small native handle structs, in the order
 * allocate, set target, read, free. Security checks forward to the SecurityManager and
 * SecurityContext singletons, and the remaining helpers wrap C runtime string, copy and free
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.ServiceModel;
using Seagull.BtSystem;
using Seagull.Framework.ActiveDirectory;
using Seagull.Librarian;
using Seagull.Librarian.LocationSetup;
using Seagull.License;
using Seagull.Services.Licensing;
using Seagull.Services.Licensing.ClientExtensions;
using Seagull.Services.Licensing.Contracts;
using Seagull.Services.SecuritySettings.Client;
using Seagull.Services.SecuritySettings.Contracts;
using Seagull.Text.Symbols;

internal partial class Module1
{
    /// <summary>
    /// Passes the native adapter pointer unchanged to ConvertToTableDataPage and returns that
    /// result.
    /// </summary>
    internal static unsafe BarTender.Managed.TableDataPropertyPage ToTableDataPage(Microsoft.VisualC.MFC.MfcAdapterRef* adapter)
    {
        return ConvertToTableDataPage(adapter);
    }

    /// <summary>
    /// Probes the licensing info service with a 3000 ms client timeout. Any exception from
    /// construction, Ping or Close gives false instead of propagating, so callers only see a yes/no
    /// answer.
    /// </summary>
    internal static bool IsLicensingServiceAvailable()
    {
        LicensingInfoServiceClient licensingInfoServiceClient = null;
        bool flag;
        try
        {
            licensingInfoServiceClient = new LicensingInfoServiceClient(TimeSpan.FromMilliseconds(3000));
            licensingInfoServiceClient.Ping();
            ((ClientBase<ILicensingInfoService>)licensingInfoServiceClient).Close();
            return true;
        }
        catch (Exception)
        {
            // The client is null when its constructor threw. Otherwise Abort is used instead of
            // Close, because Close on a faulted WCF channel can throw again.
            if (licensingInfoServiceClient != null)
            {
                ((ClientBase<ILicensingInfoService>)licensingInfoServiceClient).Abort();
            }
            flag = false;
        }
        return flag;
    }

    /// <summary>
    /// The order is client identity, then Start, then a full refresh of known services bounded by
    /// timeoutMs. StopLicensingServiceCollector ends the same singleton.
    /// </summary>
    internal static void StartLicensingServiceCollector(int timeoutMs)
    {
        LicensingServiceInfoCollector.ClientInfo = CreateCurrentClientInfo();
        LicensingServiceInfoCollector.Instance.Start();
        LicensingServiceInfoCollector.Instance.UpdateKnownServices(timeoutMs);
    }

    /// <summary>
    /// An invalid license counts as not activated. For a valid one, both bits of KeyStatus in the
    /// mask 6 must be set: status 6 or 7 gives true, while 2 or 4 gives false because 2 &amp; 6 = 2
    /// and 4 &amp; 6 = 4.
    /// </summary>
    internal static bool IsLicenseNotActivated(LicenseInfo licenseInfo)
    {
        if (!licenseInfo.IsValid)
        {
            return true;
        }
        return ((int)licenseInfo.KeyStatus & 6) == 6;
    }

    /// <summary>
    /// Returns the first known service, in the collector's list order, whose ServiceInfo reports
    /// IsLocal. Returns null when no known service is local or the list is empty.
    /// </summary>
    internal static LicensingServiceInfoEx FindLocalLicensingService()
    {
        foreach (LicensingServiceInfoEx licensingServiceInfoEx in LicensingServiceInfoCollector.Instance.GetKnownLicensingServices())
        {
            if (licensingServiceInfoEx.ServiceInfo.IsLocal)
            {
                return licensingServiceInfoEx;
            }
        }
        return null;
    }

    internal static void StopLicensingServiceCollector()
    {
        LicensingServiceInfoCollector.Instance.Stop();
    }

    /// <summary>
    /// Sets UpdateEnabled on the shared ActiveDirCache singleton, so the change reaches every user
    /// of that cache in the process.
    /// </summary>
    internal static void SetActiveDirCacheEnabled(bool isEnabled)
    {
        ActiveDirCache.Instance.UpdateEnabled = isEnabled;
    }

    /// <summary>
    /// Copies the native characters into a managed string and removes every hyphen, so a key
    /// entered as "AB12-CD34" becomes "AB12CD34".
    /// </summary>
    internal static unsafe string ProductKeyToString(ATL.NativeStringRef* productKeyCode)
    {
        return new string(GetNativeChars((ATL.NativeCharBuffer*)productKeyCode)).Replace("-", string.Empty);
    }

    /// <summary>
    /// Refreshes a single server entry in the collector. This is narrower than the timeout-bounded
    /// UpdateKnownServices call made at start.
    /// </summary>
    internal static void RefreshKnownService(string serverName)
    {
        LicensingServiceInfoCollector.Instance.UpdateKnownService(serverName);
    }

    /// <summary>
    /// Builds the identity given to the collector as ClientInfo. It holds the Windows account name
    /// of the current process, or of the thread when it is impersonating, that account's SID in
    /// string form, and the BarTender application ID.
    /// </summary>
    internal static ClientInfo CreateCurrentClientInfo()
    {
        WindowsIdentity current;
        ClientInfo clientInfo;
        current = WindowsIdentity.GetCurrent();
        clientInfo = new ClientInfo();
        clientInfo.UserName = current.Name;
        clientInfo.UserSid = current.User.ToString();
        clientInfo.ApplicationID = SecurityApplication.BarTender;
        return clientInfo;
    }

    /// <summary>
    /// Creates a normal GCHandle with no target yet and stores its IntPtr value as a 64-bit integer
    /// in the first eight bytes of the native struct. Any target set later stays reachable until
    /// FreeIpAddressHandle runs, so each allocation needs exactly one matching free.
    /// </summary>
    [DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe IpAddressHandle* AllocateIpAddressHandle(IpAddressHandle* handle)
    {
        IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)handle = pointer.ToInt64();
        return handle;
    }

    /// <summary>
    /// Recovers the GCHandle from the stored value, releases it and writes zero back, so the struct
    /// no longer holds the released handle's value.
    /// </summary>
    [DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeIpAddressHandle(IpAddressHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        gCHandle.Free();
        *(long*)handle = 0L;
    }

    /// <summary>
    /// Replaces the handle's target in place. The stored handle value does not change, so the
    /// native struct needs no update, and the same pointer is returned for chaining.
    /// </summary>
    [DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe IpAddressHandle* SetIpAddressHandleTarget(IpAddressHandle* handle, IPAddress target)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        gCHandle.Target = target;
        return handle;
    }

    /// <summary>
    /// Casts the target back to IPAddress. A freshly allocated handle with no target returns null,
    /// and a target of another type makes the cast throw InvalidCastException.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe IPAddress GetIpAddressHandleTarget(IpAddressHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        return (IPAddress)gCHandle.Target;
    }

    /// <summary>
    /// Performs the same steps as GetIpAddressHandleTarget and returns the same object.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe IPAddress ReadIpAddressHandle(IpAddressHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        return (IPAddress)gCHandle.Target;
    }

    /// <summary>
    /// Uses the same GCHandle scheme as the IP address handle, here keeping a
    /// LicensingManagementServiceClient reachable for native code between Set and Free.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe LicensingClientHandle* AllocateLicensingClientHandle(LicensingClientHandle* handle)
    {
        IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)handle = pointer.ToInt64();
        return handle;
    }

    [DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeLicensingClientHandle(LicensingClientHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        gCHandle.Free();
        *(long*)handle = 0L;
    }

    [DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe LicensingClientHandle* SetLicensingClientHandleTarget(LicensingClientHandle* handle, LicensingManagementServiceClient target)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        gCHandle.Target = target;
        return handle;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe LicensingManagementServiceClient GetLicensingClientHandleTarget(LicensingClientHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        return (LicensingManagementServiceClient)gCHandle.Target;
    }

    /// <summary>
    /// Wraps wcsncmp. It compares at most nCount wide characters, stops at the first difference or
    /// terminator, and returns a negative, zero or positive value by ordinal order.
    /// </summary>
    internal static unsafe int CompareWideStringsN(char* szLeft, char* szRight, ulong nCount)
    {
        return wcsncmp(szLeft, szRight, nCount);
    }

    /// <summary>
    /// Case-insensitive counterpart using _wcsnicmp. For example, "Key" and "KEY" with nCount 3
    /// give 0.
    /// </summary>
    internal static unsafe int CompareWideStringsNoCase(char* szLeft, char* szRight, ulong nCount)
    {
        return _wcsnicmp(szLeft, szRight, nCount);
    }

    /// <summary>
    /// Lowercases the null-terminated string in place with _wcslwr_s, where nSize is the buffer
    /// length in characters. Result codes 0 and 80 return the same pointer, 12 raises an MFC memory
    /// exception, and any other code raises an MFC invalid-argument exception.
    /// </summary>
    internal static unsafe char* LowercaseWideStringSafe(char* sz, int nSize)
    {
        int result = _wcslwr_s(sz, (ulong)nSize);
        switch (result)
        {
            case 0:
            case 80:
                return sz;
            case 12:
                AfxThrowMemoryException();
                break;
            default:
                AfxThrowInvalidArgException();
                break;
        }
        return sz;
    }

    /// <summary>
    /// The page argument is not read; every caller gets the base message map.
    /// </summary>
    internal static unsafe AFX_MSGMAP* GetRegistrationInfoMessageMap(RegistrationInfo1Page* page)
    {
        return GetRegistrationInfoBaseMessageMap();
    }

    /// <summary>
    /// Frees the block whose address sits in the first eight bytes of the struct, then zeroes that
    /// slot so the struct does not keep the freed address. FreeNativeBlockRef below does the same
    /// for the Ref struct.
    /// </summary>
    internal static unsafe void FreeNativeBlockHandle(ATL.NativeBlockHandle* block)
    {
        FreeNativeMemory((void*)*(long*)block);
        *(long*)block = 0L;
    }

    internal static unsafe void FreeNativeBlockRef(ATL.NativeBlockRef* block)
    {
        FreeNativeMemory((void*)*(long*)block);
        *(long*)block = 0L;
    }

    internal static unsafe int ResizeRegexMatchSet(ATL.RegexMatchSet* matchSet, ulong n)
    {
        return ResizeNativeRegexMatchSet(matchSet, n);
    }

    /// <summary>
    /// Reinterprets the stored block address as the start of a MatchGroup array. No copy is made,
    /// so the result is only usable while the block is not freed.
    /// </summary>
    internal static unsafe ATL.RegexMatchSet.MatchGroup* GetNativeBlockMatchGroup(ATL.NativeBlockRef* block)
    {
        return (ATL.RegexMatchSet.MatchGroup*)*(long*)block;
    }

    /// <summary>
    /// Frees the address held in the buffer struct only when it is non-zero. The slot keeps its
    /// value afterwards, unlike FreeNativeBlockHandle.
    /// </summary>
    internal static unsafe void FreeNativeStringBuffer(ATL.NativeStringBuffer* buffer)
    {
        ulong data = (ulong)*(long*)buffer;
        if (data != 0ul)
        {
            free((void*)data);
        }
    }

    internal static unsafe void FreeNativeBufferSlot(ATL.NativeBufferSlot* slot)
    {
        ulong data = (ulong)*(long*)slot;
        if (data != 0ul)
        {
            free((void*)data);
        }
    }

    /// <summary>
    /// The byte count is nElements times 8, the pointer size in the 64-bit layout this code relies
    /// on wherever it reads a handle as a long. Copying 3 pointers moves 24 bytes. memmove_s gets
    /// that value as both destination size and count and handles overlapping ranges. Result codes
    /// are handled as in LowercaseWideStringSafe.
    /// </summary>
    internal static unsafe void CopyPointerArray(void** pDest, void** pSrc, ulong nElements)
    {
        ulong size = nElements * 8ul;
        int result = memmove_s(pDest, size, pSrc, size);
        switch (result)
        {
            case 0:
            case 80:
                return;
            case 12:
                AfxThrowMemoryException();
                break;
            default:
                AfxThrowInvalidArgException();
                break;
        }
    }

    /// <summary>
    /// Performs the same copy with 16 bytes per INSTRUCTION, so 4 instructions move 64 bytes.
    /// </summary>
    internal static unsafe void CopyBytecodeInstructions(ATL.BytecodeProgram.INSTRUCTION* pDest, ATL.BytecodeProgram.INSTRUCTION* pSrc, ulong nElements)
    {
        ulong size = nElements * 16ul;
        int result = memmove_s(pDest, size, pSrc, size);
        switch (result)
        {
            case 0:
            case 80:
                return;
            case 12:
                AfxThrowMemoryException();
                break;
            default:
                AfxThrowInvalidArgException();
                break;
        }
    }

    /// <summary>
    /// The page argument is not read; every caller gets the base message map.
    /// </summary>
    internal static unsafe AFX_MSGMAP* GetSelectLicensingMessageMap(SelectLicensingServicePage* page)
    {
        return GetSelectLicensingBaseMessageMap();
    }

    internal static bool HasOnlyPrinterBasedLicenses(LicensingServiceInfoEx serviceInfo)
    {
        // A missing SettingInfo and an empty LicenseInfos list both return false, so a service
        // reporting no licenses does not count as printer-only. For example, [printer, printer]
        // returns true and [printer, user] returns false.
        if (serviceInfo.SettingInfo != null)
        {
            List<LicenseInfo>.Enumerator enumerator = serviceInfo.SettingInfo.LicenseInfos.GetEnumerator();
            if (enumerator.MoveNext())
            {
                // Skips over printer-based entries. If the list runs out first, every license was
                // printer-based. A non-printer-based entry stops the loop.
                while (enumerator.Current.IsPrinterBasedLicense)
                {
                    if (!enumerator.MoveNext())
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Runs the shared wizard page logic first, then notifies the page that it closed, and returns
    /// the value from the first step unchanged.
    /// </summary>
    internal static unsafe int ProcessSelectLicensingPage(SelectLicensingServicePage* page)
    {
        int num = RunActivationWizardPage((ActivationWizardPage*)page);
        OnSelectLicensingPageClosed(page);
        return num;
    }

    /// <summary>
    /// A forced wizard is always needed. Otherwise the wizard's own license decides, and the wizard
    /// is needed exactly when IsLicenseAcceptable rejects that license.
    /// </summary>
    internal static unsafe bool NeedsActivationWizard(ActivationWizardDialog* ppActivationWizardDialog)
    {
        if (IsWizardForced(ppActivationWizardDialog))
        {
            return true;
        }
        return !IsLicenseAcceptable(GetWizardLicenseInfo(ppActivationWizardDialog));
    }

    /// <summary>
    /// Uses the same GCHandle scheme, holding a List&lt;LicensingServiceInfoEx&gt; for native code.
    /// Setting a new target only replaces the reference the handle holds; the list itself is not
    /// copied or changed.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe ServiceListHandle* AllocateServiceListHandle(ServiceListHandle* handle)
    {
        IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)handle = pointer.ToInt64();
        return handle;
    }

    [DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeServiceListHandle(ServiceListHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        gCHandle.Free();
        *(long*)handle = 0L;
    }

    [DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe ServiceListHandle* SetServiceListHandleTarget(ServiceListHandle* handle, List<LicensingServiceInfoEx> target)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        gCHandle.Target = target;
        return handle;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe List<LicensingServiceInfoEx> GetServiceListHandleTarget(ServiceListHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        return (List<LicensingServiceInfoEx>)gCHandle.Target;
    }

    /// <summary>
    /// Uses the same GCHandle scheme for a single LicensingServiceInfoEx.
    /// </summary>
    [DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe ServiceInfoHandle* AllocateServiceInfoHandle(ServiceInfoHandle* handle)
    {
        IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)handle = pointer.ToInt64();
        return handle;
    }

    [DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeServiceInfoHandle(ServiceInfoHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        gCHandle.Free();
        *(long*)handle = 0L;
    }

    [System.Security.SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe ServiceInfoHandle* SetServiceInfoHandleTarget(ServiceInfoHandle* handle, LicensingServiceInfoEx target)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        gCHandle.Target = target;
        return handle;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe LicensingServiceInfoEx GetServiceInfoHandleTarget(ServiceInfoHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        return (LicensingServiceInfoEx)gCHandle.Target;
    }

    /// <summary>
    /// RegisterWindowMessageW returns the same ID for the same name in every process of the
    /// session, so windows can exchange this message without agreeing on a number in advance. It
    /// returns 0 on failure, and that value is stored as is.
    /// </summary>
    internal static unsafe void RegisterLicenseWindowMessage()
    {
        LicenseWindowMessageId = RegisterWindowMessageW(LicenseWindowMessageName);
    }

    internal static unsafe string ConvertToSystemString(ATL.NativeStringRef* source)
    {
        return new string(GetNativeChars((ATL.NativeCharBuffer*)source));
    }

    /// <summary>
    /// Counts license/service pairs, not services. Two running services that each expose one
    /// qualifying printer-based license with the same product key count as 1, while one service
    /// with two distinct qualifying keys counts as 2.
    /// </summary>
    internal static int CountKnownServices()
    {
        return PairLicensesWithServices(LicensingServiceInfoCollector.Instance.GetKnownLicensingServices()).Count;
    }

    /// <summary>
    /// Builds one entry per distinct product key among printer-based licenses that pass the
    /// filters, each paired with the service it came from. Services that are not running or have no
    /// SettingInfo are skipped. The list follows the services' order, except that a replacement
    /// moves an entry to the end.
    /// </summary>
    internal static List<Tuple<LicenseInfo, LicensingServiceInfoEx>> PairLicensesWithServices(List<LicensingServiceInfoEx> serviceInfoExList)
    {
        List<Tuple<LicenseInfo, LicensingServiceInfoEx>> pairs = new List<Tuple<LicenseInfo, LicensingServiceInfoEx>>();
        foreach (LicensingServiceInfoEx service in serviceInfoExList)
        {
            if (!service.ServiceInfo.Running || service.SettingInfo == null)
            {
                continue;
            }
            foreach (LicenseInfo license in service.SettingInfo.LicenseInfos)
            {
                // A license qualifies only if its edition converts to a supported one, it is
                // valid, and its version is in the same or a later ten-version band than the
                // product, since both sides are integer-divided by 10. License 114 against product
                // 116 compares 11 with 11 and is kept; 109 against 110 compares 10 with 11 and is
                // skipped.
                int edition = license.Edition;
                if (!LicenseConstants.TryConvertToSupportedEdition(ref edition) || !license.IsValid || license.Version / 10 < GetProductVersion() / 10)
                {
                    continue;
                }
                if (!license.IsPrinterBasedLicense)
                {
                    continue;
                }
                // A linear search for an earlier pair with the same product key, which makes the
                // method quadratic in the number of qualifying licenses.
                Tuple<LicenseInfo, LicensingServiceInfoEx> existing = null;
                foreach (Tuple<LicenseInfo, LicensingServiceInfoEx> pair in pairs)
                {
                    if (pair.Item1.ProductKeyCode == license.ProductKeyCode)
                    {
                        existing = pair;
                        break;
                    }
                }
                // A provisional entry is replaced by the first non-provisional license with the
                // same key, and the new pair is appended at the end. In every other duplicate case
                // the first entry seen is kept and the new license is dropped.
                if (existing != null)
                {
                    if (existing.Item1.IsProvisional && !license.IsProvisional)
                    {
                        pairs.Remove(existing);
                        existing = null;
                    }
                    if (existing != null)
                    {
                        continue;
                    }
                }
                pairs.Add(Tuple.Create(license, service));
            }
        }
        return pairs;
    }

    /// <summary>
    /// Uses the same GCHandle scheme, holding a pair list such as the one PairLicensesWithServices
    /// builds, so native code can keep it between calls.
    /// </summary>
    [DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe TupleListHandle* AllocateTupleListHandle(TupleListHandle* handle)
    {
        IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)handle = pointer.ToInt64();
        return handle;
    }

    [DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeTupleListHandle(TupleListHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        gCHandle.Free();
        *(long*)handle = 0L;
    }

    [DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe TupleListHandle* SetTupleListHandleTarget(TupleListHandle* handle, List<Tuple<LicenseInfo, LicensingServiceInfoEx>> target)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        gCHandle.Target = target;
        return handle;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe List<Tuple<LicenseInfo, LicensingServiceInfoEx>> GetTupleListHandleTarget(TupleListHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        return (List<Tuple<LicenseInfo, LicensingServiceInfoEx>>)gCHandle.Target;
    }

    /// <summary>
    /// Returns the pointer unchanged and does no setup. The matching ReleaseGeoNamesDataBridge does
    /// nothing either, so the pair has no effect on the object.
    /// </summary>
    internal static unsafe GeoNamesDataBridge* GetGeoNamesDataBridge(GeoNamesDataBridge* bridge)
    {
        return bridge;
    }

    internal static unsafe void ReleaseGeoNamesDataBridge(GeoNamesDataBridge* bridge)
    {
    }

    /// <summary>
    /// Finds the value slot for key in the map and assigns newValue into that slot.
    /// </summary>
    internal static unsafe void SetValueForKey(ValueMap* map, int key, char* newValue)
    {
        AssignNativeString(LookupValueForKey(map, key), newValue);
    }

    internal static unsafe CRuntimeClass* GetRuntimeClassInfo()
    {
        return GetBaseRuntimeClassInfo();
    }

    /// <summary>
    /// The identity check skips copying when an object is assigned to itself. Either way self is
    /// returned, so assignments can be chained.
    /// </summary>
    internal static unsafe SMsgTargetDataServices* AssignDataServices(SMsgTargetDataServices* self, SMsgTargetDataServices* rhObj)
    {
        if (self != rhObj)
        {
            AssignSObject((SObject*)self, (SObject*)rhObj);
        }
        return self;
    }

    /// <summary>
    /// Returns 32 regardless of the argument, which is not read.
    /// </summary>
    internal static unsafe uint GetDataServicesSize(SMsgTargetDataServices* dataServices)
    {
        return 32u;
    }

    /// <summary>
    /// An exception while reading server properties and a null result both count as not set up.
    /// Callers therefore cannot tell an unreachable server from a database that was never set up.
    /// </summary>
    internal static bool IsSystemDatabaseSetup()
    {
        XmlDataService serverProperties;
        try
        {
            serverProperties = SMsgDataServices.GetServerProperties();
            if (serverProperties == null)
            {
                return false;
            }
            return serverProperties.Settings.SystemDbIsSetup;
        }
        catch (Exception)
        {
        }
        return false;
    }

    internal static unsafe void RegisterSecondaryWindowMessage()
    {
        SecondaryWindowMessageId = RegisterWindowMessageW(SecondaryWindowMessageName);
    }

    internal static bool AreEncryptLabelFormatsEnabled()
    {
        return SecurityManager.Instance.GetEncryptLabelFormats();
    }

    /// <summary>
    /// A null collection and an empty one both mean no keys.
    /// </summary>
    internal static bool HasFormatEncryptionKeys()
    {
        ReadOnlyCollection<EncryptionKey> keys = SecurityManager.Instance.GetFormatEncryptionKeys();
        if (keys == null)
        {
            return false;
        }
        return keys.Count != 0;
    }

    /// <summary>
    /// Copies the null-terminated native path into a managed string, then asks the security context
    /// for Read file-system permission on it together with the requested permission. Only the
    /// Interactive value turns interactive handling on; every other InteractiveType value passes
    /// false.
    /// </summary>
    internal static unsafe bool HasFilePermission(char* path, SSecurityCenterSupport.SecurityPermission permission, SSecurityCenterSupport.InteractiveType bAllowInteractive, bool bSuppressLogging)
    {
        bool allowInteractive = bAllowInteractive == SSecurityCenterSupport.InteractiveType.Interactive;
        return SecurityContext.Instance.HasPermissions(new string(path), FileSystemPermission.Read, permission, null, null, null, bSuppressLogging, allowInteractive, null);
    }

    /// <summary>
    /// Performs the same check with no path and FileSystemPermission.None, so only the requested
    /// security permission is evaluated.
    /// </summary>
    internal static bool HasGlobalPermission(SSecurityCenterSupport.SecurityPermission permission, SSecurityCenterSupport.InteractiveType bAllowInteractive, bool bSuppressLogging)
    {
        bool allowInteractive = bAllowInteractive == SSecurityCenterSupport.InteractiveType.Interactive;
        return SecurityContext.Instance.HasPermissions(null, FileSystemPermission.None, permission, null, null, null, bSuppressLogging, allowInteractive, null);
    }

    internal static bool HasPotentialSecurityPermission(SSecurityCenterSupport.SecurityPermission permission, bool bIgnoreLoginOverride)
    {
        return SecurityManager.Instance.HasPotentialPermission(permission, bIgnoreLoginOverride);
    }

    internal static void ReloadEditionInformation()
    {
        SecurityManager.Instance.RefreshEditionInformation();
    }

    internal static bool IsLoginOverrideAllowed()
    {
        return SecurityManager.Instance.AllowLoginOverride();
    }

    internal static void EnableRimageSecurityMode()
    {
        SecurityManagerMode.SetRimageMode();
    }

    /// <summary>
    /// Push adds the window handle to the security manager's stack and PopParentWindowForSecurity
    /// removes that same handle. Every push therefore needs a matching pop with the identical HWND.
    /// </summary>
    internal static unsafe void PushParentWindowForSecurity(HWND__* window)
    {
        IntPtr windowHandle = new IntPtr(window);
        SecurityManager.Instance.AddParentWindowToStack(windowHandle);
    }

    internal static unsafe void PopParentWindowForSecurity(HWND__* window)
    {
        IntPtr windowHandle = new IntPtr(window);
        SecurityManager.Instance.RemoveParentWindow(windowHandle);
    }

    /// <summary>
    /// True only when the path classifies as Folder; every other PathType gives false.
    /// </summary>
    internal static unsafe bool IsFolderPath(char* path)
    {
        return GetPathType(path) == SRepositorySupport.PathType.Folder;
    }

    /// <summary>
    /// Calls a static member of SecurityContext rather than the Instance used by the permission
    /// checks above.
    /// </summary>
    internal static void DisableSecurityContextCaching()
    {
        SecurityContext.DisableSecurityCaching();
    }

    /// <summary>
    /// Uses the same GCHandle scheme for an UnmanagedClientSupport instance.
    /// </summary>
    [DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe UnmanagedClientHandle* AllocateUnmanagedClientHandle(UnmanagedClientHandle* handle)
    {
        IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)handle = pointer.ToInt64();
        return handle;
    }

    [DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeUnmanagedClientHandle(UnmanagedClientHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        gCHandle.Free();
        *(long*)handle = 0L;
    }

    [System.Security.SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe UnmanagedClientHandle* SetUnmanagedClientHandleTarget(UnmanagedClientHandle* handle, UnmanagedClientSupport target)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        gCHandle.Target = target;
        return handle;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe UnmanagedClientSupport GetUnmanagedClientHandleTarget(UnmanagedClientHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        return (UnmanagedClientSupport)gCHandle.Target;
    }

    /// <summary>
    /// Opens a transaction on the shared SecurityContext and only passes the context struct
    /// through. Each call must be matched by EndScopedSecurityTransaction, which closes the
    /// transaction on the same singleton.
    /// </summary>
    internal static unsafe ScopedSecurityContext* BeginScopedSecurityTransaction(ScopedSecurityContext* context)
    {
        SecurityContext.Instance.BeginTransaction();
        return context;
    }

    internal static unsafe void EndScopedSecurityTransaction(ScopedSecurityContext* context)
    {
        SecurityContext.Instance.EndTransaction();
    }

    /// <summary>
    /// Uses the same GCHandle scheme for a LocationResolution; GetLocationHandleTarget and
    /// ReadLocationHandle perform identical reads.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe LocationHandle* AllocateLocationHandle(LocationHandle* handle)
    {
        IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)handle = pointer.ToInt64();
        return handle;
    }

    [DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeLocationHandle(LocationHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        gCHandle.Free();
        *(long*)handle = 0L;
    }

    [System.Security.SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe LocationHandle* SetLocationHandleTarget(LocationHandle* handle, LocationResolution target)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        gCHandle.Target = target;
        return handle;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe LocationResolution GetLocationHandleTarget(LocationHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        return (LocationResolution)gCHandle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe LocationResolution ReadLocationHandle(LocationHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        return (LocationResolution)gCHandle.Target;
    }

    internal static unsafe void ReleaseSymbolDialog(SSymbolDialog* dialog)
    {
    }

    /// <summary>
    /// Uses the same GCHandle scheme for a SymbolForm. As with the other handle types, the form
    /// stays reachable through the handle until FreeSymbolFormHandle runs.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe SymbolFormHandle* AllocateSymbolFormHandle(SymbolFormHandle* handle)
    {
        IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)handle = pointer.ToInt64();
        return handle;
    }

    [DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeSymbolFormHandle(SymbolFormHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        gCHandle.Free();
        *(long*)handle = 0L;
    }

    [System.Security.SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe SymbolFormHandle* SetSymbolFormHandleTarget(SymbolFormHandle* handle, SymbolForm target)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        gCHandle.Target = target;
        return handle;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe SymbolForm GetSymbolFormHandleTarget(SymbolFormHandle* handle)
    {
        IntPtr intPtr = new IntPtr(*(long*)handle);
        GCHandle gCHandle = GCHandle.FromIntPtr(intPtr);
        return (SymbolForm)gCHandle.Target;
    }
}
