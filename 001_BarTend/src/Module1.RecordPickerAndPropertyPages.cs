/*
 * Static bridge helpers that let native property pages, controls and dialogs reach managed objects
 * and shared settings. Most object links go through typed slots that hold a GCHandle's IntPtr.
 * Each slot must be allocated empty, then given a target, read, and finally freed, which zeroes
 * it. Record picker objects are built in raw native memory and serialized in a layout chosen by
 * archive version. They are gated by a licensing feature lookup and otherwise answer fixed
 * capability values. Other methods forward page events to base handlers, store registered window
 * message ids in static fields, and stage print quantities in shared pending fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using BarTender.Managed.RFID;
using BarTender.Managed.Serialization;
using Seagull.License;
using Seagull.License.Edition;
using Seagull.Services.Verifier.Client;
using Seagull.VerifierSetup;

internal unsafe partial class Module1 {

    /// <summary>
    /// Makes a managed Mutex the target of the GCHandle whose IntPtr sits in the slot's first
    /// pointer-sized field, so native code can hold the object through the slot. The slot must
    /// already hold a handle from an allocate call, because converting a zero IntPtr to a GCHandle
    /// throws InvalidOperationException. Returns the same slot so calls can be chained.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe MutexHandleSlot* SetMutexHandleTarget(MutexHandleSlot* slot, Mutex target) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        handle.Target = target;
        return slot;
    }

    /// <summary>
    /// Reads the Mutex back through the slot's handle. A handle allocated empty and never set
    /// yields null, and a target of another type makes the cast throw InvalidCastException.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe Mutex GetMutexHandleTarget(MutexHandleSlot* slot) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        return ((Mutex)(handle.Target));
    }

    /// <summary>
    /// First step of the counter-table handle life cycle. GCHandle.Alloc(null) makes a normal
    /// handle with no target, and its IntPtr form is written into the slot so later Set, Get and
    /// Free calls can rebuild the handle from it. Each allocation needs one matching
    /// FreeCounterTableHandle, or the handle table entry stays in use.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecuritySafeCritical()]
    internal static unsafe CounterTableHandleSlot* AllocateCounterTableHandle(CounterTableHandleSlot* slot) {
        IntPtr handlePointer = ((IntPtr)(GCHandle.Alloc(null)));
        (*((IntPtr*)slot)) = handlePointer;
        return slot;
    }

    /// <summary>
    /// Releases the handle and then writes zero into the slot. A later Get, Set or Free on the same
    /// slot then fails at the IntPtr conversion instead of reaching a handle entry that may have
    /// been reused.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe void FreeCounterTableHandle(CounterTableHandleSlot* slot) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        handle.Free();
        (*((IntPtr*)slot)) = ((IntPtr)0);
    }
    
    /// <summary>
    /// Points the counter-table handle at a dictionary of performance counters keyed by string. A
    /// normal handle keeps that dictionary reachable until the handle is freed or retargeted.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe CounterTableHandleSlot* SetCounterTableHandleTarget(CounterTableHandleSlot* slot, System.Collections.Generic.Dictionary<string, System.Diagnostics.PerformanceCounter> target) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        handle.Target = target;
        return slot;
    }
    
    /// <summary>
    /// Returns the dictionary the handle currently targets, or null if none has been set since
    /// allocation.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe System.Collections.Generic.Dictionary<string, System.Diagnostics.PerformanceCounter> GetCounterTableHandleTarget(CounterTableHandleSlot* slot) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        return ((System.Collections.Generic.Dictionary<string, System.Diagnostics.PerformanceCounter>)(handle.Target));
    }

    /// <summary>
    /// Managed entry point that forwards straight to the native registration routine without checks
    /// of its own.
    /// </summary>
    internal static void RegisterPerformanceCounters() {
        RegisterPerformanceCountersNative();
    }

    /// <summary>
    /// Counterpart of RegisterPerformanceCounters, forwarding to the native unregistration routine.
    /// </summary>
    internal static void UnregisterPerformanceCounters() {
        UnregisterPerformanceCountersNative();
    }

    internal static unsafe void CreatePerformanceCounters() {
        CreatePerformanceCountersNative();
    }

    /// <summary>
    /// Destroys the hosted window by treating the host as a CWnd, so the host object must be usable
    /// through that cast.
    /// </summary>
    internal static unsafe void DestroyMfcWindow(Microsoft.VisualC.MFC.MfcWindowHost* pThis) {
        DestroyNativeWindow((CWnd*)pThis);
    }

    /// <summary>
    /// Same allocate pattern for the printer-name page: an empty normal handle goes into the slot,
    /// and a matching FreePrinterNameHandle must follow.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe PrinterNameHandleSlot* AllocatePrinterNameHandle(PrinterNameHandleSlot* slot) {
        IntPtr handlePointer = ((IntPtr)(GCHandle.Alloc(null)));
        (*((IntPtr*)slot)) = handlePointer;
        return slot;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot, as the other Free helpers do, so reuse of the slot
    /// fails at conversion.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreePrinterNameHandle(PrinterNameHandleSlot* slot) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        handle.Free();
        (*((IntPtr*)slot)) = ((IntPtr)0);
    }

    /// <summary>
    /// Attaches the page's delegate proxy to the handle so native code can reach it through the
    /// slot.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe PrinterNameHandleSlot* SetPrinterNameHandleTarget(PrinterNameHandleSlot* slot, PrinterNameGeneralPage.delegate_proxy_type target) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        handle.Target = target;
        return slot;
    }
    
    /// <summary>
    /// Casts the handle target back to the page's delegate proxy type, giving null if it was never
    /// set.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe PrinterNameGeneralPage.delegate_proxy_type GetPrinterNameHandleTarget(PrinterNameHandleSlot* slot) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        return ((PrinterNameGeneralPage.delegate_proxy_type)(handle.Target));
    }
    
    /// <summary>
    /// Same lookup as GetPrinterNameHandleTarget, returning the same object for the same slot.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe PrinterNameGeneralPage.delegate_proxy_type ReadPrinterNameHandle(PrinterNameHandleSlot* slot) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        return ((PrinterNameGeneralPage.delegate_proxy_type)(handle.Target));
    }
    
    /// <summary>
    /// pThis is not consulted, so every instance shares one message map.
    /// </summary>
    internal static unsafe AFX_MSGMAP* GetPrintVerifierMessageMap(PrintVerifierPage* pThis) {
        return PrintVerifierPageMessageMap();
    }

    /// <summary>
    /// Pre-translation is handed entirely to the base property page handler, and its result is
    /// passed through unchanged.
    /// </summary>
    internal static unsafe int PreTranslatePrintVerifierMessage(PrintVerifierPage* pThis, tagMSG* pMsg) {
        return PropertyPagePreTranslateMessage((CPropertyPage*)pThis, pMsg);
    }

    /// <summary>
    /// Ends the page in two stages, and validation runs only when the base page end reports success
    /// (non-zero). If the base returns 0, the result is 0 without validation. If the base returns 1
    /// and validation fails, the result is 0. If both succeed, the result is 1.
    /// </summary>
    internal static unsafe int OnPrintVerifierPageEnd(PrintVerifierPage* pThis, [MarshalAs(UnmanagedType.U1)] bool onOK) {
        if (PropertyPageOnPageEnd((SPropertyPage*)pThis, onOK) == 0) {
            return 0;
        }
        else {
            // The bool from ValidatePrintVerifierSettings is mapped to 1 or 0 for the native int
            // return.
            return ValidatePrintVerifierSettings(pThis, false) ? 1 : 0;
        }
    }

    /// <summary>
    /// State query forwarded unchanged to the base property page implementation.
    /// </summary>
    internal static unsafe int QueryPrintVerifierPageState(PrintVerifierPage* pThis) {
        return QueryPropertyPageState((SPropertyPage*)pThis);
    }

    /// <summary>
    /// The record picker never vetoes closing, so every caller gets true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool RecordPickerAllowsClose(RecordPickerControlData* pThis) {
        return true;
    }

    /// <summary>
    /// Factory for a fresh record picker: allocates a 2544-byte native block and runs the
    /// constructor on it. A null allocation returns null without constructing. The completed flag
    /// drives the finally block. If ConstructRecordPickerData throws, completed stays false and the
    /// raw block is released through the unwind helper, so a failed constructor does not leak the
    /// allocation. On success the block passes to the caller.
    /// </summary>
    internal static unsafe CObject* CreateRecordPickerData() {
        RecordPickerControlData* data = ((RecordPickerControlData*)(@new(2544)));
        bool completed = false;
        RecordPickerControlData* result;
        try {
            if (data != null) {
                result = ConstructRecordPickerData(data);
                completed = true;
            }
            else {
                result = ((RecordPickerControlData*)(0));
                completed = true;
            }
        }
        finally {
            if (!completed) {
                // Runs only on an exceptional exit, and the exception keeps propagating after the
                // block is freed.
                ___CxxCallUnwindDelDtor(&FreeRaw, data);
            }
        }
        return ((CObject*)(result));
    }

    /// <summary>
    /// Returns the shared runtime class descriptor for the record picker type.
    /// </summary>
    internal static unsafe CRuntimeClass* GetRecordPickerRuntimeClass() {
        return RecordPickerRuntimeClass();
    }

    /// <summary>
    /// Same allocation and construction as CreateRecordPickerData, returned as ObjectData. pThis is
    /// not read, so the new object starts in freshly constructed state and takes no values from
    /// pThis.
    /// </summary>
    internal static unsafe ObjectData* CreateRecordPickerObjectData(RecordPickerControlData* pThis) {
        RecordPickerControlData* data = ((RecordPickerControlData*)(@new(2544)));
        bool completed = false;
        RecordPickerControlData* result;
        try {
            if (data != null) {
                result = ConstructRecordPickerData(data);
                completed = true;
            }
            else {
                result = ((RecordPickerControlData*)(0));
                completed = true;
            }
        }
        finally {
            if (!completed) {
                ___CxxCallUnwindDelDtor(&FreeRaw, data);
            }
        }
        return ((ObjectData*)(result));
    }

    /// <summary>
    /// Processes the record picker in three steps: the prompt entry base data first, then a layout
    /// chosen by archive version, then trailing extras for newer archives.
    /// </summary>
    internal static unsafe void SerializeRecordPickerData(RecordPickerControlData* pThis, SArchive* ar) {
        SerializePromptEntryData(((PromptEntryControlData*)(pThis)), ar);
        uint version = GetArchiveVersion(ar);
        // Versions below 111046 use the legacy layout. Version 100000 takes the legacy branch and,
        // being at least 87803, also processes extras. Version 50000 takes the legacy branch with
        // no extras. Version 120000 takes the current layout plus extras.
        if (version < 111046u) {
            SerializeLegacyRecordPickerData(pThis, ar);
        }
        else {
            SerializeCurrentRecordPickerData(pThis, ar);
        }
        // This test is independent of the layout choice, so extras follow the record picker data
        // for every version from 87803 up.
        if (version >= 87803u) {
            ProcessArchiveExtras(ar);
        }
    }

    /// <summary>
    /// The control counts as locked only when the base prompt entry reports locked and feature 13
    /// is not in the edition tested with uint.MaxValue. Base locked with the feature present gives
    /// false. Base locked with the feature absent gives true. Base unlocked gives false either way.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsRecordPickerLocked(RecordPickerControlData* pThis) {
        // The base check runs first every time, before the feature test decides the answer.
        bool locked = IsPromptEntryLocked((PromptEntryControlData*)pThis);
        return !IsFeatureInEdition((TrialFeaturesManager.FeatureId)13, uint.MaxValue) && locked;
    }

    /// <summary>
    /// Feature 13 in the tested edition is enough by itself. Only when it is absent does the base
    /// prompt entry's edition check decide.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsRecordPickerLicensedEdition(RecordPickerControlData* pThis, uint nTestEdition) {
        if (IsFeatureInEdition((TrialFeaturesManager.FeatureId)13, nTestEdition)) {
            return true;
        }
        else {
            return IsPromptEntryLicensedEdition((PromptEntryControlData*)pThis, nTestEdition);
        }
    }

    /// <summary>
    /// The base display update runs first. Icon 33230 is applied only when ShouldSetDisplayIcon
    /// allows it; otherwise whatever the base update set is left as is.
    /// </summary>
    internal static unsafe void UpdateRecordPickerDisplay(RecordPickerControlData* pThis, ObjectDisplayProperties* displayProperties) {
        UpdateObjectDisplay((ObjectData*)pThis, displayProperties);
        if (ShouldSetDisplayIcon(displayProperties)) {
            SetDisplayIcon(displayProperties, 33230);
        }
    }

    /// <summary>
    /// Init hook with no work, and the parent window is ignored.
    /// </summary>
    internal static unsafe void OnRecordPickerInit(RecordPickerControlData* pThis, CWnd* pParent) {
    }

    /// <summary>
    /// From here on the capability answers are constants that ignore pThis, so every record picker
    /// reports the same values, starting with flags 63.
    /// </summary>
    internal static unsafe int GetRecordPickerFlags(RecordPickerControlData* pThis) {
        return 63;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsRecordPickerEditable(RecordPickerControlData* pThis) {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsRecordPickerReadOnly(RecordPickerControlData* pThis) {
        return false;
    }

    /// <summary>
    /// Returns 3 regardless of instance state.
    /// </summary>
    internal static unsafe int GetRecordPickerPageCount(RecordPickerControlData* pThis) {
        return 3;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsRecordPickerVisible(RecordPickerControlData* pThis) {
        return true;
    }

    /// <summary>
    /// The help, string and dialog ids (5822, 1030, 16047) are constants, so changing one here
    /// changes it for all record pickers.
    /// </summary>
    internal static unsafe int GetRecordPickerHelpId(RecordPickerControlData* pThis) {
        return 5822;
    }

    internal static unsafe int GetRecordPickerStringId(RecordPickerControlData* pThis) {
        return 1030;
    }

    internal static unsafe int GetRecordPickerDialogId(RecordPickerControlData* pThis) {
        return 16047;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsRecordPickerAutoSize(RecordPickerControlData* pThis) {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsRecordPickerCheckable(RecordPickerControlData* pThis) {
        return true;
    }

    /// <summary>
    /// The lock flag is 2 whether or not bCheckLock is set.
    /// </summary>
    internal static unsafe int GetRecordPickerLockFlag(RecordPickerControlData* pThis, [MarshalAs(UnmanagedType.U1)] bool bCheckLock) {
        return 2;
    }

    internal static unsafe int GetRecordPickerCommandCode(RecordPickerControlData* pThis) {
        return 88724;
    }

    /// <summary>
    /// Size support is the raw value 255 cast to the enum, and size mode is the raw value 0.
    /// </summary>
    internal static unsafe ObjectData.SizeSupport GetRecordPickerSizeSupport(RecordPickerControlData* pThis) {
        return (ObjectData.SizeSupport)255;
    }

    internal static unsafe ObjectData.SizeMode GetRecordPickerSizeMode(RecordPickerControlData* pThis) {
        return (ObjectData.SizeMode)0;
    }

    /// <summary>
    /// Resizing is refused for every instance.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CanRecordPickerResize(RecordPickerControlData* pThis) {
        return false;
    }

    /// <summary>
    /// The save, load, validated and dirty checks all answer true, so a caller checking the dirty
    /// flag sees true every time.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsRecordPickerSaveable(RecordPickerControlData* pThis) {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsRecordPickerLoadable(RecordPickerControlData* pThis) {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsRecordPickerValidated(RecordPickerControlData* pThis) {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsRecordPickerDirty(RecordPickerControlData* pThis) {
        return true;
    }

    /// <summary>
    /// Page init hook that does nothing.
    /// </summary>
    internal static unsafe void InitRecordPickerPage(RecordPickerPage* pThis) {
    }

    /// <summary>
    /// Allocates an empty normal handle into the record-picker-page slot, to be paired with
    /// FreeRecordPickerPageHandle.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe RecordPickerPageHandleSlot* AllocateRecordPickerPageHandle(RecordPickerPageHandleSlot* slot) {
        IntPtr handlePointer = ((IntPtr)(GCHandle.Alloc(null)));
        (*((IntPtr*)slot)) = handlePointer;
        return slot;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeRecordPickerPageHandle(RecordPickerPageHandleSlot* slot) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        handle.Free();
        (*((IntPtr*)slot)) = ((IntPtr)0);
    }

    /// <summary>
    /// Sets the handle target to the page's delegate proxy.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe RecordPickerPageHandleSlot* SetRecordPickerPageHandleTarget(RecordPickerPageHandleSlot* slot, RecordPickerPage.delegate_proxy_type target) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        handle.Target = target;
        return slot;
    }

    /// <summary>
    /// Returns the page's delegate proxy, or null if none was set.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe RecordPickerPage.delegate_proxy_type GetRecordPickerPageHandleTarget(RecordPickerPageHandleSlot* slot) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        return ((RecordPickerPage.delegate_proxy_type)(handle.Target));
    }

    /// <summary>
    /// Same lookup as GetRecordPickerPageHandleTarget.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe RecordPickerPage.delegate_proxy_type ReadRecordPickerPageHandle(RecordPickerPageHandleSlot* slot) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        return ((RecordPickerPage.delegate_proxy_type)(handle.Target));
    }
    
    /// <summary>
    /// Returns the shared message map for the RFID security page.
    /// </summary>
    internal static unsafe AFX_MSGMAP* GetRfidSecurityMessageMap(RFIDSecurityPage* pThis) {
        return RfidSecurityPageMessageMap();
    }

    /// <summary>
    /// Uses the same CWnd-cast destruction as the other window hosts.
    /// </summary>
    internal static unsafe void DestroyRfidWindow(Microsoft.VisualC.MFC.RfidWindowHost* pThis) {
        DestroyNativeWindow((CWnd*)pThis);
    }
    
    /// <summary>
    /// Fills the RFID password dialog in a set order: named data sources first, then database field
    /// names with their types. The two field lists start as null and are filled through ref by
    /// GetDatabaseFieldNames. Whatever that call leaves, null included, goes straight to the
    /// dialog, and names and types from the same call stay paired.
    /// </summary>
    internal static void PopulateRfidPasswordDialog(RFIDPasswordEntryDialog dialog) {
        System.Collections.Generic.List<string> namedDataSources;
        System.Collections.Generic.List<string> databaseFields;
        System.Collections.Generic.List<string> databaseFieldTypes = null;
        databaseFields = null;
        namedDataSources = GetNamedDataSourceNames();
        
        dialog.SetNamedDataSources(namedDataSources);
        GetDatabaseFieldNames(ref databaseFields, ref databaseFieldTypes);
        dialog.SetDatabaseFields(databaseFields, databaseFieldTypes);
    }

    /// <summary>
    /// Allocates an empty normal handle for the RFID security properties, to be paired with
    /// FreeRfidSecurityHandle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecuritySafeCritical()]
    internal static unsafe RfidSecurityHandleSlot* AllocateRfidSecurityHandle(RfidSecurityHandleSlot* slot) {
        IntPtr handlePointer = ((IntPtr)(GCHandle.Alloc(null)));
        (*((IntPtr*)slot)) = handlePointer;
        return slot;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeRfidSecurityHandle(RfidSecurityHandleSlot* slot) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        handle.Free();
        (*((IntPtr*)slot)) = ((IntPtr)0);
    }
    
    /// <summary>
    /// Makes the RFIDSecurityProperties object the handle's target, keeping it reachable while the
    /// handle lives.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe RfidSecurityHandleSlot* SetRfidSecurityHandleTarget(RfidSecurityHandleSlot* slot, RFIDSecurityProperties target) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        handle.Target = target;
        return slot;
    }
    
    /// <summary>
    /// Returns the properties object, or null if none was set.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe RFIDSecurityProperties GetRfidSecurityHandleTarget(RfidSecurityHandleSlot* slot) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        return ((RFIDSecurityProperties)(handle.Target));
    }
    
    /// <summary>
    /// Same lookup as GetRfidSecurityHandleTarget.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe RFIDSecurityProperties ReadRfidSecurityHandle(RfidSecurityHandleSlot* slot) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        return ((RFIDSecurityProperties)(handle.Target));
    }

    /// <summary>
    /// Returns false only for 23–27 and 29–30. Everything else is true, including 28, every value
    /// below 23 and every value above 30. For example, 25 gives false. 28 passes the first test,
    /// fails both range tests and gives true. 31 gives true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsUnsupportedDataType(int dataType) {
        if (dataType >= 23) {
            if (dataType <= 27 || (dataType > 28 && dataType <= 30)) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns true only for 3–16, 19 and 28. For example, 2 fails the first test, 17 falls through
    /// to false, and 19 gives true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSupportedDataType(int dataType) {
        if (dataType >= 3) {
            if (dataType <= 16 || dataType == 19 || dataType == 28) {
                return true;
            }
        }
        return false;
    }

    internal static unsafe AFX_MSGMAP* GetScreenDataMessageMap(ScreenDataPage* pThis) {
        return ScreenDataPageMessageMap();
    }

    /// <summary>
    /// Treats the pad as its rich edit base and runs that update.
    /// </summary>
    internal static unsafe void UpdateRichEditPad(SRichEditPad* pThis) {
        UpdateRichEdit(((SRichEdit*)(pThis)));
    }

    /// <summary>
    /// Page end is delegated to the modify-property-page base with no checks of its own.
    /// </summary>
    internal static unsafe int OnScreenDataPageEnd(ScreenDataPage* pThis, [MarshalAs(UnmanagedType.U1)] bool onOK) {
        return ModifyPropertyPageOnPageEnd(((ModifyPropertyPage*)(pThis)), onOK);
    }
    
    /// <summary>
    /// Message-handler shape: wParam and lParam are ignored, the one-argument overload does the
    /// work, and 0 is returned as the message result.
    /// </summary>
    internal static unsafe long HandleScreenDataCommand(ScreenDataPage* pThis, ulong wParam, long lParam) {
        HandleScreenDataCommand(pThis);
        return 0L;
    }

    /// <summary>
    /// Leaves pCmdUI untouched.
    /// </summary>
    internal static unsafe void OnScreenDataUpdateCommandUI(ScreenDataPage* pThis, CCmdUI* pCmdUI) {
    }

    internal static unsafe AFX_MSGMAP* GetScriptPageMessageMap(ScriptPage* pThis) {
        return ScriptPageMessageMap();
    }

    /// <summary>
    /// Uses the same CWnd-cast destruction as the other window hosts.
    /// </summary>
    internal static unsafe void DestroyScriptWindow(Microsoft.VisualC.MFC.ScriptWindowHost* pThis) {
        DestroyNativeWindow((CWnd*)pThis);
    }

    internal static unsafe void OnScriptPageInit(ScriptPage* pThis) {
    }

    /// <summary>
    /// Both enabling and disabling are ignored, so the enable value has no effect.
    /// </summary>
    internal static unsafe void EnableScriptPage(ScriptPage* pThis, int enable) {
    }

    /// <summary>
    /// Allocates an empty normal handle for the script page, to be paired with
    /// FreeScriptPageHandle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecuritySafeCritical()]
    internal static unsafe ScriptPageHandleSlot* AllocateScriptPageHandle(ScriptPageHandleSlot* slot) {
        IntPtr handlePointer = ((IntPtr)(GCHandle.Alloc(null)));
        (*((IntPtr*)slot)) = handlePointer;
        return slot;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeScriptPageHandle(ScriptPageHandleSlot* slot) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        handle.Free();
        (*((IntPtr*)slot)) = ((IntPtr)0);
    }
    
    /// <summary>
    /// Sets the script page's delegate proxy as the handle target.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe ScriptPageHandleSlot* SetScriptPageHandleTarget(ScriptPageHandleSlot* slot, ScriptPage.delegate_proxy_type target) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        handle.Target = target;
        return slot;
    }
    
    /// <summary>
    /// Returns the proxy, or null if none was set.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe ScriptPage.delegate_proxy_type GetScriptPageHandleTarget(ScriptPageHandleSlot* slot) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        return ((ScriptPage.delegate_proxy_type)(handle.Target));
    }
    
    /// <summary>
    /// Same lookup as GetScriptPageHandleTarget.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe ScriptPage.delegate_proxy_type ReadScriptPageHandle(ScriptPageHandleSlot* slot) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        return ((ScriptPage.delegate_proxy_type)(handle.Target));
    }

    internal static unsafe CRuntimeClass* GetTableRecordRuntimeClass() {
        return TableRecordRuntimeClass();
    }

    /// <summary>
    /// Forwards both pointers to CollectTableRecordFieldNames.
    /// </summary>
    internal static unsafe void LoadTableRecordFieldNames(TableRecordData* pThis, FieldNameVector* dbFieldNameList) {
        CollectTableRecordFieldNames(pThis, dbFieldNameList);
    }

    internal static unsafe AFX_MSGMAP* GetTableDataFieldNameMessageMap(TableDataFieldNamePage* pThis) {
        return TableDataFieldNamePageMessageMap();
    }

    /// <summary>
    /// Ignores wParam and lParam, delegates to the one-argument overload and returns 0.
    /// </summary>
    internal static unsafe long HandleTableDataFieldNameCommand(TableDataFieldNamePage* pThis, ulong wParam, long lParam) {
        HandleTableDataFieldNameCommand(pThis);
        return 0L;
    }

    /// <summary>
    /// Allocates an empty normal handle for the per-document verifier driver UI, to be paired with
    /// FreeVerifierDriverHandle.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe VerifierDriverHandleSlot* AllocateVerifierDriverHandle(VerifierDriverHandleSlot* slot) {
        IntPtr handlePointer = ((IntPtr)(GCHandle.Alloc(null)));
        (*((IntPtr*)slot)) = handlePointer;
        return slot;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeVerifierDriverHandle(VerifierDriverHandleSlot* slot) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        handle.Free();
        (*((IntPtr*)slot)) = ((IntPtr)0);
    }

    /// <summary>
    /// Keeps the VerifierDriverPerDocUI reachable through the handle.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe VerifierDriverHandleSlot* SetVerifierDriverHandleTarget(VerifierDriverHandleSlot* slot, VerifierDriverPerDocUI target) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        handle.Target = target;
        return slot;
    }
    
    /// <summary>
    /// Returns the driver UI object, or null if none was set.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe VerifierDriverPerDocUI GetVerifierDriverHandleTarget(VerifierDriverHandleSlot* slot) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        return ((VerifierDriverPerDocUI)(handle.Target));
    }
    
    /// <summary>
    /// Same lookup as GetVerifierDriverHandleTarget.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe VerifierDriverPerDocUI ReadVerifierDriverHandle(VerifierDriverHandleSlot* slot) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        return ((VerifierDriverPerDocUI)(handle.Target));
    }

    /// <summary>
    /// The page-change notice is ignored.
    /// </summary>
    internal static unsafe void OnVerifierJobPageChanged(VerifierJob* pThis, int pageNumber) {
    }

    /// <summary>
    /// Allocates an empty normal handle for the verifier interop object, to be paired with
    /// FreeVerifierInteropHandle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecuritySafeCritical()]
    internal static unsafe VerifierInteropHandleSlot* AllocateVerifierInteropHandle(VerifierInteropHandleSlot* slot) {
        IntPtr handlePointer = ((IntPtr)(GCHandle.Alloc(null)));
        (*((IntPtr*)slot)) = handlePointer;
        return slot;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe void FreeVerifierInteropHandle(VerifierInteropHandleSlot* slot) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        handle.Free();
        (*((IntPtr*)slot)) = ((IntPtr)0);
    }
    
    /// <summary>
    /// Keeps the VerifierInterop reachable through the handle.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe VerifierInteropHandleSlot* SetVerifierInteropHandleTarget(VerifierInteropHandleSlot* slot, VerifierInterop target) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        handle.Target = target;
        return slot;
    }
    
    /// <summary>
    /// Returns the interop object, or null if none was set.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe VerifierInterop GetVerifierInteropHandleTarget(VerifierInteropHandleSlot* slot) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        return ((VerifierInterop)(handle.Target));
    }
    
    /// <summary>
    /// Same lookup as GetVerifierInteropHandleTarget.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe VerifierInterop ReadVerifierInteropHandle(VerifierInteropHandleSlot* slot) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        return ((VerifierInterop)(handle.Target));
    }

    /// <summary>
    /// Only _Ptr is passed to delete, so vector and count do not affect what is released.
    /// </summary>
    internal static unsafe void DeleteVerifierJobPointer(NativeSlotThree* vector, IVerifierJob** _Ptr, ulong count) {
        delete(_Ptr);
    }

    /// <summary>
    /// Window-procedure hook with the HwndSourceHook shape. For message 135 it marks the message
    /// handled and returns 137. For any other message it returns 0 and leaves handled unchanged, so
    /// the message continues to later hooks or default handling.
    /// </summary>
    internal static IntPtr WPFKeyInputHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled) {
        if (msg == 135) {
            handled = true;
            return ((IntPtr)(137));
        }
        else {
            return ((IntPtr)(0));
        }
    }

    /// <summary>
    /// Get the edition level of a feature from the active license.
    /// </summary>
    internal static EditionLevel GetFeatureEditionLevel(TrialFeaturesManager.FeatureId id) {
        EditionLevel result;
        FeatureInfo info = null;
        if (Licensing.LookupFeature(id, out info)) {
            result = ((EditionLevel)(info.Level));
        }
        else {
            // The -1 cast to EditionLevel marks a feature missing from the license, and callers
            // compare against it rather than a real level.
            result = ((EditionLevel)(-1));
        }
        return result;
    }

    /// <summary>
    /// Determine whether a feature is part of the active license.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasLicensedFeature(TrialFeaturesManager.FeatureId id) {
        // The FeatureInfo is discarded; only whether the lookup succeeds matters.
        FeatureInfo info = null;
        return Licensing.LookupFeature(id, out info);
    }

    /// <summary>
    /// Determine whether a feature needs RImage
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsFeatureRImageEnabled(TrialFeaturesManager.FeatureId id) {
        bool result;
        FeatureInfo info = null;
        // The && short-circuits, so info.IsRImage is read only after a successful lookup, and a
        // missing feature gives false without touching info.
        if (Licensing.LookupFeature(id, out info) && info.IsRImage) {
            result = true;
        }
        else {
            result = false;
        }
        return result;
    }

    internal static unsafe AFX_MSGMAP* GetDbFieldNameMessageMap(DbFieldNamePage* pThis) {
        return DbFieldNamePageMessageMap();
    }

    /// <summary>
    /// Init runs the same control update that RefreshDbFieldName uses after clearing.
    /// </summary>
    internal static unsafe void OnDbFieldNameInit(DbFieldNamePage* pThis) {
        UpdateDbFieldNameControls(pThis);
    }

    /// <summary>
    /// Shows the page's window with show command 1.
    /// </summary>
    internal static unsafe void ShowDbFieldNameWindow(DbFieldNamePage* pThis) {
        ShowNativeWindow((CWnd*)pThis, 1);
    }

    /// <summary>
    /// Refresh is a clear followed by the control update. ResetDbFieldName does the clear alone.
    /// </summary>
    internal static unsafe void RefreshDbFieldName(DbFieldNamePage* pThis) {
        ClearDbFieldName(pThis);
        UpdateDbFieldNameControls(pThis);
    }

    internal static unsafe void ResetDbFieldName(DbFieldNamePage* pThis) {
        ClearDbFieldName(pThis);
    }

    /// <summary>
    /// Page end is delegated to the modify-property-page base.
    /// </summary>
    internal static unsafe int DbFieldNameOnOk(DbFieldNamePage* pThis, [MarshalAs(UnmanagedType.U1)] bool onOK) {
        return ModifyPropertyPageOnPageEnd(((ModifyPropertyPage*)(pThis)), onOK);
    }
    
    /// <summary>
    /// Ignores wParam and lParam, delegates to the one-argument overload and returns 0.
    /// </summary>
    internal static unsafe long HandleDbFieldNameCommand(DbFieldNamePage* pThis, ulong wParam, long lParam) {
        HandleDbFieldNameCommand(pThis);
        return 0L;
    }

    internal static unsafe AFX_MSGMAP* GetDfWizardMessageMap(DfWizardPageSelectGlobalDataField* pThis) {
        return DfWizardPageMessageMap();
    }

    /// <summary>
    /// Resets the radio button through its CButton base.
    /// </summary>
    internal static unsafe void ResetRadioButton(SRadioButton* pThis) {
        ResetButton((CButton*)pThis);
    }

    internal static unsafe AFX_MSGMAP* GetPrinterTemplateMessageMap(PrinterTemplatePrintSystemOptionsPage* pThis) {
        return PrinterTemplatePageMessageMap();
    }

    /// <summary>
    /// Registers OnModuleExit through the managed atexit routine so it runs at module shutdown.
    /// </summary>
    internal static unsafe void RegisterExitHandler() {
        _atexit_m(&OnModuleExit);
    }

    /// <summary>
    /// Stores the id from RegisterWindowMessageW in MmqMessageId. The same name yields the same id
    /// for every caller in the session, and 0 means registration failed. This must run before the
    /// id is compared in message handling.
    /// </summary>
    internal static unsafe void RegisterMmqMessage() {
        MmqMessageId = RegisterWindowMessageW(MmqMessageName);
    }

    /// <summary>
    /// Same registration pattern, storing into MsoMessageId.
    /// </summary>
    internal static unsafe void RegisterMsoMessage() {
        MsoMessageId = RegisterWindowMessageW(MsoMessageName);
    }

    internal static unsafe AFX_MSGMAP* GetBTSymbolMessageMap(BTSymbolButton* pThis) {
        return BTSymbolButtonMessageMap();
    }
    
    /// <summary>
    /// Base button-up handling runs first, then the symbol button is activated on every button-up.
    /// </summary>
    internal static unsafe void OnBTSymbolLButtonUp(BTSymbolButton* pThis, uint nFlags, CPoint point) {
        BitmapButtonOnLButtonUp(((SBitmapButton*)(pThis)), nFlags, point);
        ActivateSymbolButton(pThis);
    }
    
    internal static unsafe void OnBTSymbolKeyDown(BTSymbolButton* pThis, uint nChar, uint nRepCnt, uint nFlags) {
        DefaultOnKeyDown(((CWnd*)(pThis)));
        // Default key handling runs for every key, and only key code 32 also activates the button.
        if (nChar == 32u) {
            ActivateSymbolButton(pThis);
        }
    }

    /// <summary>
    /// Same registration pattern, storing into MwwMessageId.
    /// </summary>
    internal static unsafe void RegisterMwwMessage() {
        MwwMessageId = RegisterWindowMessageW(MwwMessageName);
    }
    
    /// <summary>
    /// Casts the handle target to a SymbolForm, giving null if no target was set.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe Seagull.Text.Symbols.SymbolForm GetSymbolFormTarget(SymbolFormHandle* slot) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        return ((Seagull.Text.Symbols.SymbolForm)(handle.Target));
    }

    /// <summary>
    /// Same registration pattern, storing into NdeMessageId.
    /// </summary>
    internal static unsafe void RegisterNdeMessage() {
        NdeMessageId = RegisterWindowMessageW(NdeMessageName);
    }

    /// <summary>
    /// Same registration pattern, storing into NfyMessageId.
    /// </summary>
    internal static unsafe void RegisterNfyMessage() {
        NfyMessageId = RegisterWindowMessageW(NfyMessageName);
    }

    internal static unsafe AFX_MSGMAP* GetNumericRangeMessageMap(NumericRangeCheckingTransformDialog* pThis) {
        return NumericRangeDialogMessageMap();
    }

    /// <summary>
    /// Shows message messageID with the text of string resource objectID. If the answer is 3564,
    /// the dialog is dismissed and 2 returned. Any other answer leaves the dialog open and returns
    /// 3.
    /// </summary>
    internal static unsafe int ShowNumericRangeError(NumericRangeCheckingTransformDialog* pThis, int messageID, int objectID) {
        if (SeagullMessage(((uint)(messageID)), ((CWnd*)(pThis)), GetBufferText(((NativeCharBuffer*)(GetString(((uint)(objectID)))))), 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L) == 3564) {
            DismissDialog(((CWnd*)(pThis)));
            return 2;
        }
        else {
            return 3;
        }
    }

    /// <summary>
    /// Copies only the PrintCopiesData part through CopyPrintCopiesData and returns pThis so
    /// assignments can chain.
    /// </summary>
    internal static unsafe CopiesData* AssignCopiesData(CopiesData* pThis, CopiesData* other) {
        CopyPrintCopiesData(((PrintCopiesData*)(pThis)), ((PrintCopiesData*)(other)));
        return pThis;
    }

    /// <summary>
    /// Same base-part copy for the serialized variant, also returning pThis.
    /// </summary>
    internal static unsafe SerializedCopiesData* AssignSerializedCopiesData(SerializedCopiesData* pThis, SerializedCopiesData* other) {
        CopyPrintCopiesData(((PrintCopiesData*)(pThis)), ((PrintCopiesData*)(other)));
        return pThis;
    }

    /// <summary>
    /// Validates, then stages a quantity change. The uint cast rejects negative types, since -1
    /// becomes 4294967295, above 2. Values below 1 are ignored. With no first serialization form,
    /// nothing changes, not even the pending fields. Type 0 sets PendingIdenticalCopies and type 1
    /// sets PendingSerializedCopies, both marking PendingQuantityChanged. Type 2 skips the pending
    /// fields. For example, (1, 5) sets PendingSerializedCopies to 5 and the changed flag to true.
    /// </summary>
    internal static unsafe void ApplyPrintQuantity(HWND__* parent, int type, int newValue) {
        bool validType = (uint)type <= 2u;

        if (validType) {
            if (newValue >= 1) {
                SerializationForm form = SerializationForm.FirstSerializationForm;
                if (form != null) {
                    if (type != 2) {
                        if (type == 0) {
                            PendingIdenticalCopies = newValue;
                        }
                        else {
                            PendingSerializedCopies = newValue;
                        }
                        PendingQuantityChanged = true;
                    }
                    // Called for all three valid types once the form exists, after any pending
                    // fields above have been written.
                    SetPrintQuantityValues(form);
                }
            }
        }
    }
    
    /// <summary>
    /// Writes the raw pointer into the slot's first field and returns the slot; no reference
    /// counting happens in this method.
    /// </summary>
    internal static unsafe std.CopySharedDsMapPointer* SetCopySharedDsMapPointer(std.CopySharedDsMapPointer* slot, CopySharedDsMap* _Ptr) {
        *(CopySharedDsMap**)slot = _Ptr;
        return slot;
    }

    /// <summary>
    /// Forwards the holder, cast to its state type, to the shared-object release routine.
    /// </summary>
    internal static unsafe void ReleaseTr1SharedObject(std.tr1.SharedObjectHolder* holder) {
        ReleaseSharedObjectState(((std.tr1.SharedObjectState*)(holder)));
    }

    /// <summary>
    /// Forwards the holder, cast to its state type, to the shared-pointer release routine.
    /// </summary>
    internal static unsafe void ReleaseTr1SharedPointer(std.tr1.SharedPointerHolder* holder) {
        ReleaseSharedPointerState(((std.tr1.SharedPointerState*)(holder)));
    }

    internal static unsafe AFX_MSGMAP* GetFormatOptionsMessageMap(FormatOptionsGeneralPage* pThis) {
        return FormatOptionsPageMessageMap();
    }
    
    internal static unsafe AFX_MSGMAP* GetDataSourceMessageMap(DataSourceDataTypePage* pThis) {
        return DataSourcePageMessageMap();
    }

    /// <summary>
    /// Uses the same CWnd-cast destruction as the other window hosts.
    /// </summary>
    internal static unsafe void DestroyDataSourceWindow(Microsoft.VisualC.MFC.DataSourceWindowHost* pThis) {
        DestroyNativeWindow((CWnd*)pThis);
    }

    /// <summary>
    /// Leaving is refused whatever pObjectData is.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DataSourceCanLeave(DataSourceDataTypePage* pThis, ObjectData* pObjectData) {
        return false;
    }

    /// <summary>
    /// pDX is ignored, so no data moves between controls and members here.
    /// </summary>
    internal static unsafe void DataSourceDoDataExchange(DataSourceDataTypePage* pThis, CDataExchange* pDX) {
    }

    /// <summary>
    /// Every command id goes to the same type-changed handler; nId is not checked.
    /// </summary>
    internal static unsafe void HandleDataSourceCommand(DataSourceDataTypePage* pThis, ulong nId) {
        OnDataSourceTypeChanged(pThis);
    }

    /// <summary>
    /// Allocates an empty normal handle for the data-source page, to be paired with
    /// FreeDataSourceHandle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecuritySafeCritical()]
    internal static unsafe DataSourceHandleSlot* AllocateDataSourceHandle(DataSourceHandleSlot* slot) {
        IntPtr handlePointer = ((IntPtr)(GCHandle.Alloc(null)));
        (*((IntPtr*)slot)) = handlePointer;
        return slot;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeDataSourceHandle(DataSourceHandleSlot* slot) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        handle.Free();
        (*((IntPtr*)slot)) = ((IntPtr)0);
    }

    /// <summary>
    /// Sets the data-source page's delegate proxy as the handle target.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe DataSourceHandleSlot* SetDataSourceHandleTarget(DataSourceHandleSlot* slot, DataSourceDataTypePage.delegate_proxy_type target) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        handle.Target = target;
        return slot;
    }

    /// <summary>
    /// Returns the proxy, or null if none was set.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe DataSourceDataTypePage.delegate_proxy_type GetDataSourceHandleTarget(DataSourceHandleSlot* slot) {
        GCHandle handle = (GCHandle)(*((IntPtr*)slot));
        return ((DataSourceDataTypePage.delegate_proxy_type)(handle.Target));
    }
}
