using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using BarTender.Managed;
using BarTender.Managed.Layers;
using Microsoft.VisualC.MFC;
using Seagull.Forms.Controls;
using Seagull.Wpf;

internal unsafe partial class Module1
{
    /// <summary>
    /// Allocates raw storage of a fixed size and constructs the layer list in place. If the
    /// constructor throws, the flag is still false, so the finally block frees the block and no
    /// half-built object leaks. On allocation failure it returns null without calling the
    /// constructor.
    /// </summary>
    internal static CObject* CreateLayerList()
    {
        // The 304-byte size must match the native layout of LayerListCtrl. A smaller value would
        // let the constructor write past the block.
        var ptr = (LayerListCtrl*)AllocateRaw(304ul);
        var flag = false;
        try
        {
            if (ptr != null)
            {
                var created = ConstructLayerList(ptr);
                // The flag is set only after construction succeeds, because from here on the
                // constructed object owns the memory and must not be freed.
                flag = true;
                return (CObject*)created;
            }

            // On the null path nothing was allocated. Setting the flag keeps the finally block
            // from passing null to FreeRaw.
            flag = true;
            return null;
        }
        finally
        {
            // Runs only when construction threw, so freeing here cannot double-free a returned
            // object.
            if (!flag)
            {
                FreeRaw(ptr);
            }
        }
    }

    internal static CRuntimeClass* GetLayerListRuntimeClass()
    {
        return GetLayerListClassInfo();
    }

    internal static AFX_MSGMAP* GetLayerListMessageMap(LayerListCtrl* b)
    {
        return GetLayerListBaseMessageMap();
    }

    /// <summary>
    /// Looks the layer up by GUID and activates it by position. An unknown GUID leaves the active
    /// layer unchanged rather than throwing.
    /// </summary>
    internal static void SelectLayerById(LayerListCtrl* b, _GUID* id)
    {
        // The native GUID struct is converted so it can key the managed layer collection.
        var guid = ToManagedGuid(*id);
        var layers = LayerListGlobals.gUserControl.Layers;
        var val = layers[guid];
        // The cast to object forces a reference comparison, so any overloaded equality operator on
        // the layer type is bypassed.
        if ((object)val != null)
        {
            // The active layer is set by index, so the GUID must first be mapped back to its
            // position in the same collection.
            var index = layers.IndexOf(val);
            LayerListGlobals.gUserControl.ActiveLayerIndex = index;
        }
    }

    /// <summary>
    /// The index is passed through unchecked, so range handling is left to the user control's
    /// ActiveLayerIndex setter.
    /// </summary>
    internal static void SelectLayerByIndex(LayerListCtrl* b, int index)
    {
        LayerListGlobals.gUserControl.ActiveLayerIndex = index;
    }

    /// <summary>
    /// Copies the current active layer into the caller's native struct. The caller owns
    /// pActiveLayer, and it must point to writable storage.
    /// </summary>
    internal static void GetActiveLayer(LayerListCtrl* b, DesignLayerData* pActiveLayer)
    {
        var activeLayer = LayerListGlobals.gUserControl.ActiveLayer;
        CopyLayerItemToData(pActiveLayer, activeLayer);
    }

    /// <summary>
    /// Only the low bits of wParam are used, as an int command id. lParam is ignored, and 1 is
    /// always returned to report the message as handled.
    /// </summary>
    internal static long OnLayerCommand(LayerListCtrl* b, ulong wParam, long lParam)
    {
        ExecuteLayerCommand(b, (int)wParam);
        return 1L;
    }

    internal static void RefreshLayerToolbar(LayerListCtrl* b)
    {
        LayerListGlobals.gUserControl.RefreshToolbar();
    }

    internal static void InvokeOnDispatcher(LayerListCtrl* b)
    {
        LayerListGlobals.gUserControl.DispatcherInvoke();
    }

    internal static int GetLayerCount(LayerListCtrl* b)
    {
        return LayerListGlobals.gUserControl.LayerCount;
    }

    /// <summary>
    /// Rename mode is entered only when CanRenameLayer allows it, so a locked or invalid state
    /// never reaches the control.
    /// </summary>
    internal static void BeginLayerRename(LayerListCtrl* b)
    {
        var flag = CanRenameLayer(b, 0L);
        if (flag)
        {
            LayerListGlobals.gUserControl.BeginRenameMode();
        }
    }

    internal static void ScrollLayerIntoView(LayerListCtrl* b, int index)
    {
        LayerListGlobals.gUserControl.ScrollIntoView(index);
    }

    internal static void UpdateLayerHeadersVisibility(LayerListCtrl* b)
    {
        LayerListGlobals.gUserControl.UpdateLayerHeadersShown();
    }

    internal static void ApplyLayerListTheme(LayerListCtrl* b)
    {
        ThemeApplicator.ApplyTheme(LayerListGlobals.gUserControl);
    }

    /// <summary>
    /// The association entry is cast to a native string reference, so this relies on the string
    /// being the first field of CAssoc.
    /// </summary>
    internal static void ReleaseLayerAssoc(LayerAssocMap.CAssoc* b)
    {
        DestroyNativeString((ATL.NativeStringRef*)b);
    }

    /// <summary>
    /// Reads exactly 8 bytes into a POINT, which is two 32-bit coordinates. A short read, such as a
    /// truncated archive, raises an MFC archive exception with cause 3 instead of returning a
    /// partly filled point.
    /// </summary>
    internal static CArchive* ReadPointFromArchive(CArchive* ar, tagPOINT* point)
    {
        var num = ReadArchiveBytes(ar, point, 8u);
        if (num != 8u)
        {
            AfxThrowArchiveException(3, 0L);
        }

        return ar;
    }

    /// <summary>
    /// Stores the system-wide message id in a static field. RegisterWindowMessageW returns the same
    /// id for the same name on each call, so calling this again is harmless.
    /// </summary>
    internal static void RegisterMessageId()
    {
        registeredMessageId = RegisterWindowMessageW(registeredMessageName);
    }

    internal static bool CalendarIsSupported(CalendarControlData* b)
    {
        return true;
    }

    /// <summary>
    /// Same allocate, construct and free-on-throw pattern as CreateLayerList. The 2208-byte size
    /// must match the CalendarControlData layout.
    /// </summary>
    internal static CObject* CreateCalendarControl()
    {
        var ptr = (CalendarControlData*)AllocateRaw(2208ul);
        var flag = false;
        try
        {
            if (ptr != null)
            {
                var created = ConstructCalendarControl(ptr);
                flag = true;
                return (CObject*)created;
            }

            flag = true;
            return null;
        }
        finally
        {
            if (!flag)
            {
                FreeRaw(ptr);
            }
        }
    }

    internal static CRuntimeClass* GetCalendarRuntimeClass()
    {
        return GetDataEntryClassInfo();
    }

    /// <summary>
    /// Creates a fresh calendar control rather than copying b. The argument is unused, so the new
    /// object starts from constructor defaults.
    /// </summary>
    internal static ObjectData* CreateCalendarObjectData(CalendarControlData* b)
    {
        var ptr = (CalendarControlData*)AllocateRaw(2208ul);
        var flag = false;
        try
        {
            if (ptr != null)
            {
                var created = ConstructCalendarControl(ptr);
                flag = true;
                return (ObjectData*)created;
            }

            flag = true;
            return null;
        }
        finally
        {
            if (!flag)
            {
                FreeRaw(ptr);
            }
        }
    }

    /// <summary>
    /// The base display properties must be filled before the icon check, because
    /// ShouldSetDisplayIcon reads the properties that the base call sets.
    /// </summary>
    internal static void InitCalendarDisplayProperties(CalendarControlData* b, ObjectDisplayProperties* displayProperties)
    {
        InitBaseDisplayProperties((ObjectData*)b, displayProperties);
        if (ShouldSetDisplayIcon(displayProperties))
        {
            SetDisplayIconId(displayProperties, 33221);
        }
    }

    /// <summary>
    /// Intentionally empty: the calendar ignores parent changes.
    /// </summary>
    internal static void CalendarSetParent(CalendarControlData* b, CWnd* pParent)
    {
    }

    internal static int GetCalendarCommandId(CalendarControlData* b)
    {
        return 52;
    }

    internal static bool CalendarCanRotate(CalendarControlData* b)
    {
        return true;
    }

    internal static bool CalendarCanFlip(CalendarControlData* b)
    {
        return false;
    }

    internal static bool CalendarCanCrop(CalendarControlData* b)
    {
        return true;
    }

    internal static int GetCalendarStyleCode(CalendarControlData* b)
    {
        return 5808;
    }

    internal static int GetCalendarExStyle(CalendarControlData* b)
    {
        return 524291;
    }

    internal static int GetCalendarPromptId(CalendarControlData* b)
    {
        return 16041;
    }

    internal static bool CalendarIsLocked(CalendarControlData* b)
    {
        return false;
    }

    internal static bool CalendarIsHidden(CalendarControlData* b)
    {
        return false;
    }

    internal static ObjectData.BackgroundMode GetCalendarBackgroundMode(CalendarControlData* b)
    {
        return ObjectData.BackgroundMode.Automatic;
    }

    /// <summary>
    /// Returns 2 whether bCheckLock is true or false.
    /// </summary>
    internal static int GetCalendarLockOption(CalendarControlData* b, bool bCheckLock)
    {
        return 2;
    }

    /// <summary>
    /// The date picker reports the same class id, 88616.
    /// </summary>
    internal static int GetCalendarClassId(CalendarControlData* b)
    {
        return 88616;
    }

    internal static ObjectData.SizeSupport GetCalendarSizeSupport(CalendarControlData* b)
    {
        return ObjectData.SizeSupport.WidthVariable;
    }

    internal static ObjectData.SizeMode GetCalendarSizeMode(CalendarControlData* b)
    {
        return ObjectData.SizeMode.Custom;
    }

    internal static uint GetCalendarFlagMask(CalendarControlData* b)
    {
        return 256u;
    }

    internal static bool CheckboxIsSupported(CheckboxControlData* b)
    {
        return true;
    }

    /// <summary>
    /// Same construct pattern. The 2232-byte size must match the CheckboxControlData layout.
    /// </summary>
    internal static CObject* CreateCheckboxControl()
    {
        var ptr = (CheckboxControlData*)AllocateRaw(2232ul);
        var flag = false;
        try
        {
            if (ptr != null)
            {
                var created = ConstructCheckboxControl(ptr);
                flag = true;
                return (CObject*)created;
            }

            flag = true;
            return null;
        }
        finally
        {
            if (!flag)
            {
                FreeRaw(ptr);
            }
        }
    }

    internal static CRuntimeClass* GetCheckboxRuntimeClass()
    {
        return GetDataEntryClassInfo();
    }

    /// <summary>
    /// Builds a new default checkbox. The b argument is not copied.
    /// </summary>
    internal static ObjectData* CreateCheckboxObjectData(CheckboxControlData* b)
    {
        var ptr = (CheckboxControlData*)AllocateRaw(2232ul);
        var flag = false;
        try
        {
            if (ptr != null)
            {
                var created = ConstructCheckboxControl(ptr);
                flag = true;
                return (ObjectData*)created;
            }

            flag = true;
            return null;
        }
        finally
        {
            if (!flag)
            {
                FreeRaw(ptr);
            }
        }
    }

    /// <summary>
    /// Same order as the other controls: base properties first, then the icon override.
    /// </summary>
    internal static void InitCheckboxDisplayProperties(CheckboxControlData* b, ObjectDisplayProperties* displayProperties)
    {
        InitBaseDisplayProperties((ObjectData*)b, displayProperties);
        if (ShouldSetDisplayIcon(displayProperties))
        {
            SetDisplayIconId(displayProperties, 33211);
        }
    }

    internal static int GetCheckboxCommandId(CheckboxControlData* b)
    {
        return 7;
    }

    internal static bool CheckboxCanRotate(CheckboxControlData* b)
    {
        return false;
    }

    internal static bool CheckboxIsLocked(CheckboxControlData* b)
    {
        return false;
    }

    internal static bool CheckboxAllowsResize(CheckboxControlData* b)
    {
        return true;
    }

    internal static bool CheckboxIsHidden(CheckboxControlData* b)
    {
        return false;
    }

    internal static int GetCheckboxStyleCode(CheckboxControlData* b)
    {
        return 5799;
    }

    internal static int GetCheckboxExStyle(CheckboxControlData* b)
    {
        return 524288;
    }

    internal static int GetCheckboxPromptId(CheckboxControlData* b)
    {
        return 16031;
    }

    internal static bool CheckboxIsVisible(CheckboxControlData* b)
    {
        return true;
    }

    internal static bool CheckboxIsEnabledByDefault(CheckboxControlData* b)
    {
        return true;
    }

    internal static int GetCheckboxLockOption(CheckboxControlData* b, bool bCheckLock)
    {
        return 2;
    }

    /// <summary>
    /// The radio button reports the same class id, 88300.
    /// </summary>
    internal static int GetCheckboxClassId(CheckboxControlData* b)
    {
        return 88300;
    }

    internal static ObjectData.SizeSupport GetCheckboxSizeSupport(CheckboxControlData* b)
    {
        return ObjectData.SizeSupport.WidthVariable;
    }

    internal static bool CheckboxHasTabStop(CheckboxControlData* b)
    {
        return true;
    }

    internal static void DisposeMfcWindow(MfcWindowRef* b)
    {
        DestroyNativeWindow((CWnd*)b);
    }

    internal static void InitDataValuesPage(DataValuesPage* b)
    {
    }

    /// <summary>
    /// Reserves a GCHandle with no target and stores it in the first 8 bytes of b. A delegate is
    /// attached later through SetDataValuesDelegate. The handle must be released with
    /// FreeDataValuesHandle, or the slot leaks.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static RecordPickerHandle* AllocateRecordPickerHandle(RecordPickerHandle* b)
    {
        // Allocating with a null target keeps the handle valid while nothing is rooted yet.
        var handle = (IntPtr)GCHandle.Alloc(null);
        *(long*)b = (long)handle;
        return b;
    }

    [SecuritySafeCritical]
    internal static RecordPickerColumnInfo GetRecordPickerColumnInfo(RecordPickerHandle* b)
    {
        // Assumes the slot was filled by a matching Allocate call. A zeroed or stale slot does not
        // convert to a usable handle.
        var handle = (GCHandle)new IntPtr(*(long*)b);
        return (RecordPickerColumnInfo)handle.Target;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static DataValuesHandle* AllocateDataValuesHandle(DataValuesHandle* b)
    {
        // Each allocation must be paired with exactly one FreeDataValuesHandle on the same slot.
        var handle = (IntPtr)GCHandle.Alloc(null);
        *(long*)b = (long)handle;
        return b;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeDataValuesHandle(DataValuesHandle* b)
    {
        // After freeing, the slot is zeroed so the freed handle value is no longer held in it.
        var handle = (GCHandle)new IntPtr(*(long*)b);
        handle.Free();
        *(long*)b = 0L;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static DataValuesHandle* SetDataValuesDelegate(
        DataValuesHandle*                   b,
        DataValuesPage.delegate_proxy_type  t)
    {
        var handle = (GCHandle)new IntPtr(*(long*)b);
        // Replaces the rooted target. The delegate stays reachable, and is not collected, until
        // the handle is freed.
        handle.Target = t;
        return b;
    }

    [SecuritySafeCritical]
    internal static DataValuesPage.delegate_proxy_type GetDataValuesDelegate(
        DataValuesHandle* b)
    {
        var handle = (GCHandle)new IntPtr(*(long*)b);
        return (DataValuesPage.delegate_proxy_type)handle.Target;
    }

    /// <summary>
    /// Reads the same handle target as GetDataValuesDelegate.
    /// </summary>
    [SecuritySafeCritical]
    internal static DataValuesPage.delegate_proxy_type GetDataValuesTarget(
        DataValuesHandle* b)
    {
        var handle = (GCHandle)new IntPtr(*(long*)b);
        return (DataValuesPage.delegate_proxy_type)handle.Target;
    }

    internal static DataEntryItemValuesPropertyPage GetEntryItemValuesPropertyPage(MfcWindowRef* b)
    {
        return GetManagedPropertyPage(b);
    }

    internal static bool DatePickerIsSupported(DatePickerControlData* b)
    {
        return true;
    }

    /// <summary>
    /// Same construct pattern. The 2224-byte size must match the DatePickerControlData layout.
    /// </summary>
    internal static CObject* CreateDatePickerControl()
    {
        var ptr = (DatePickerControlData*)AllocateRaw(2224ul);
        var flag = false;
        try
        {
            if (ptr != null)
            {
                var created = ConstructDatePickerControl(ptr);
                flag = true;
                return (CObject*)created;
            }

            flag = true;
            return null;
        }
        finally
        {
            if (!flag)
            {
                FreeRaw(ptr);
            }
        }
    }

    internal static CRuntimeClass* GetDatePickerRuntimeClass()
    {
        return GetDataEntryClassInfo();
    }

    /// <summary>
    /// Builds a new default date picker, independent of b.
    /// </summary>
    internal static ObjectData* CreateDatePickerObjectData(DatePickerControlData* b)
    {
        var ptr = (DatePickerControlData*)AllocateRaw(2224ul);
        var flag = false;
        try
        {
            if (ptr != null)
            {
                var created = ConstructDatePickerControl(ptr);
                flag = true;
                return (ObjectData*)created;
            }

            flag = true;
            return null;
        }
        finally
        {
            if (!flag)
            {
                FreeRaw(ptr);
            }
        }
    }

    internal static void InitDatePickerDisplayProperties(DatePickerControlData* b, ObjectDisplayProperties* displayProperties)
    {
        InitBaseDisplayProperties((ObjectData*)b, displayProperties);
        if (ShouldSetDisplayIcon(displayProperties))
        {
            SetDisplayIconId(displayProperties, 33218);
        }
    }

    internal static void DatePickerSetParent(DatePickerControlData* b, CWnd* pParent)
    {
    }

    internal static int GetDatePickerCommandId(DatePickerControlData* b)
    {
        return 50;
    }

    internal static bool DatePickerAllowsInput(DatePickerControlData* b)
    {
        return true;
    }

    internal static int GetDatePickerFlagCode(DatePickerControlData* b)
    {
        return 3;
    }

    internal static bool DatePickerIsEnabled(DatePickerControlData* b)
    {
        return true;
    }

    internal static int GetDatePickerStyleCode(DatePickerControlData* b)
    {
        return 5807;
    }

    internal static int GetDatePickerExStyle(DatePickerControlData* b)
    {
        return 524289;
    }

    internal static int GetDatePickerPromptId(DatePickerControlData* b)
    {
        return 16039;
    }

    internal static bool DatePickerIsVisible(DatePickerControlData* b)
    {
        return true;
    }

    internal static bool DatePickerHasTabStop(DatePickerControlData* b)
    {
        return true;
    }

    internal static int GetDatePickerLockOption(DatePickerControlData* b, bool bCheckLock)
    {
        return 2;
    }

    internal static int GetDatePickerClassId(DatePickerControlData* b)
    {
        return 88616;
    }

    internal static ObjectData.SizeSupport GetDatePickerSizeSupport(DatePickerControlData* b)
    {
        return ObjectData.SizeSupport.WidthVariable;
    }

    internal static uint GetDatePickerFlagMask(DatePickerControlData* b)
    {
        return 267u;
    }

    internal static void DragDialogSelection(DialogView* b, CPoint* startPos, CPoint* currPos)
    {
        DragObjectSelection((ObjectView*)b, startPos, currPos);
    }

    /// <summary>
    /// Loads the stock arrow cursor (IDC_ARROW, 32512) from the system, not from a module.
    /// SetCursor returns the previous cursor, not the one just set.
    /// </summary>
    internal static HICON__* GetDialogDragCursor(DialogView* b, UnitPoint* pt)
    {
        // The return value is not used.
        AfxGetModuleState();
        var cursor = LoadCursorW(0L, 32512L);
        return SetCursor(cursor);
    }

    internal static bool DialogViewAllowsDrop(DialogView* b)
    {
        return false;
    }

    internal static int GetDialogViewHitCode(DialogView* b, bool resize)
    {
        return 0;
    }

    internal static bool DialogViewIsReadOnly(DialogView* b)
    {
        return false;
    }

    /// <summary>
    /// Constructs the list item with true as its second argument. The 320-byte size must match the
    /// ListItemData layout.
    /// </summary>
    internal static CObject* CreateListItemData()
    {
        var ptr = (ListItemData*)AllocateRaw(320ul);
        var flag = false;
        try
        {
            if (ptr != null)
            {
                var created = ConstructListItem(ptr, true);
                flag = true;
                return (CObject*)created;
            }

            flag = true;
            return null;
        }
        finally
        {
            if (!flag)
            {
                FreeRaw(ptr);
            }
        }
    }

    internal static CRuntimeClass* GetListItemRuntimeClass()
    {
        return GetListItemClassInfo();
    }

    /// <summary>
    /// Archive versions from 111031 on use the current layout, and older ones use the legacy
    /// layout. The trailer applies from 87803 on, so legacy archives between 87803 and 111030 still
    /// get it. Reading and writing must follow the same thresholds, or the stream falls out of
    /// step.
    /// </summary>
    internal static void SerializeListItem(ListItemData* b, SArchive* ar)
    {
        var num = GetArchiveVersion(ar);
        if (num >= 111031u)
        {
            SerializeListItemCurrent(b, ar);
        }
        else
        {
            SerializeListItemLegacy(b, ar);
        }

        if (num >= 87803u)
        {
            SerializeArchiveTrailer(ar);
        }
    }

    /// <summary>
    /// Relies on the same first-field layout as ReleaseLayerAssoc.
    /// </summary>
    internal static void ReleaseDialogAssoc(DialogAssocMap.CAssoc* b)
    {
        DestroyNativeString((ATL.NativeStringRef*)b);
    }

    internal static void DisposeMfcControl(MfcControlRef* b)
    {
        DestroyNativeWindow((CWnd*)b);
    }

    internal static bool NumberIsSupported(NumberControlData* b)
    {
        return true;
    }

    /// <summary>
    /// Same construct pattern. The 2224-byte size matches the date picker's and must match the
    /// NumberControlData layout.
    /// </summary>
    internal static CObject* CreateNumberControl()
    {
        var ptr = (NumberControlData*)AllocateRaw(2224ul);
        var flag = false;
        try
        {
            if (ptr != null)
            {
                var created = ConstructNumberControl(ptr);
                flag = true;
                return (CObject*)created;
            }

            flag = true;
            return null;
        }
        finally
        {
            if (!flag)
            {
                FreeRaw(ptr);
            }
        }
    }

    internal static CRuntimeClass* GetNumberRuntimeClass()
    {
        return GetDataEntryClassInfo();
    }

    /// <summary>
    /// Builds a new default number control, independent of b.
    /// </summary>
    internal static ObjectData* CreateNumberObjectData(NumberControlData* b)
    {
        var ptr = (NumberControlData*)AllocateRaw(2224ul);
        var flag = false;
        try
        {
            if (ptr != null)
            {
                var created = ConstructNumberControl(ptr);
                flag = true;
                return (ObjectData*)created;
            }

            flag = true;
            return null;
        }
        finally
        {
            if (!flag)
            {
                FreeRaw(ptr);
            }
        }
    }

    internal static void InitNumberDisplayProperties(NumberControlData* b, ObjectDisplayProperties* displayProperties)
    {
        InitBaseDisplayProperties((ObjectData*)b, displayProperties);
        if (ShouldSetDisplayIcon(displayProperties))
        {
            SetDisplayIconId(displayProperties, 33222);
        }
    }

    internal static int GetNumberCommandId(NumberControlData* b)
    {
        return 53;
    }

    internal static bool NumberAllowsInput(NumberControlData* b)
    {
        return true;
    }

    internal static bool NumberIsEnabled(NumberControlData* b)
    {
        return true;
    }

    internal static int GetNumberFlagCode(NumberControlData* b)
    {
        return 3;
    }

    internal static bool NumberIsVisible(NumberControlData* b)
    {
        return true;
    }

    internal static int GetNumberStyleCode(NumberControlData* b)
    {
        return 5818;
    }

    internal static int GetNumberExStyle(NumberControlData* b)
    {
        return 524292;
    }

    internal static int GetNumberPromptId(NumberControlData* b)
    {
        return 16046;
    }

    internal static bool NumberHasBorder(NumberControlData* b)
    {
        return true;
    }

    internal static bool NumberHasTabStop(NumberControlData* b)
    {
        return true;
    }

    internal static int GetNumberLockOption(NumberControlData* b, bool bCheckLock)
    {
        return 2;
    }

    internal static int GetNumberClassId(NumberControlData* b)
    {
        return 88623;
    }

    internal static ObjectData.SizeSupport GetNumberSizeSupport(NumberControlData* b)
    {
        return ObjectData.SizeSupport.WidthVariable;
    }

    internal static uint GetNumberFlagMask(NumberControlData* b)
    {
        return 267u;
    }

    /// <summary>
    /// Same construct pattern. The 2560-byte size must match the RadioButtonControlData layout.
    /// </summary>
    internal static CObject* CreateRadioButtonControl()
    {
        var ptr = (RadioButtonControlData*)AllocateRaw(2560ul);
        var flag = false;
        try
        {
            if (ptr != null)
            {
                var created = ConstructRadioButtonControl(ptr);
                flag = true;
                return (CObject*)created;
            }

            flag = true;
            return null;
        }
        finally
        {
            if (!flag)
            {
                FreeRaw(ptr);
            }
        }
    }

    internal static CRuntimeClass* GetRadioButtonRuntimeClass()
    {
        return GetDataEntryClassInfo();
    }

    /// <summary>
    /// Intentionally empty: parent changes are ignored.
    /// </summary>
    internal static void RadioButtonSetParent(RadioButtonControlData* b, CWnd* pParent)
    {
    }

    internal static int GetRadioButtonCommandId(RadioButtonControlData* b)
    {
        return 12;
    }

    internal static void InitRadioButtonDisplayProperties(RadioButtonControlData* b, ObjectDisplayProperties* displayProperties)
    {
        InitBaseDisplayProperties((ObjectData*)b, displayProperties);
        if (ShouldSetDisplayIcon(displayProperties))
        {
            SetDisplayIconId(displayProperties, 33212);
        }
    }

    /// <summary>
    /// Builds a new default radio button, independent of b.
    /// </summary>
    internal static ObjectData* CreateRadioButtonObjectData(RadioButtonControlData* b)
    {
        var ptr = (RadioButtonControlData*)AllocateRaw(2560ul);
        var flag = false;
        try
        {
            if (ptr != null)
            {
                var created = ConstructRadioButtonControl(ptr);
                flag = true;
                return (ObjectData*)created;
            }

            flag = true;
            return null;
        }
        finally
        {
            if (!flag)
            {
                FreeRaw(ptr);
            }
        }
    }

    internal static int GetRadioButtonStyleCode(RadioButtonControlData* b)
    {
        return 1442;
    }

    internal static int GetRadioButtonClassId(RadioButtonControlData* b)
    {
        return 88300;
    }

    internal static int GetRadioButtonExStyle(RadioButtonControlData* b)
    {
        return 1048576;
    }

    internal static int GetRadioButtonPromptId(RadioButtonControlData* b)
    {
        return 5783;
    }

    internal static bool RadioButtonIsEnabled(RadioButtonControlData* b)
    {
        return true;
    }

    internal static bool RadioButtonIsVisible(RadioButtonControlData* b)
    {
        return true;
    }

    internal static int GetRadioButtonLockOption(RadioButtonControlData* b, bool bCheckLock)
    {
        return 2;
    }

    internal static bool RadioButtonHasTabStop(RadioButtonControlData* b)
    {
        return true;
    }

    internal static bool RadioButtonAllowsInput(RadioButtonControlData* b)
    {
        return true;
    }

    internal static bool RadioButtonHasBorder(RadioButtonControlData* b)
    {
        return true;
    }

    internal static bool RadioButtonIsLocked(RadioButtonControlData* b)
    {
        return false;
    }

    internal static bool RadioButtonAllowsResize(RadioButtonControlData* b)
    {
        return true;
    }

    internal static bool TimePickerIsSupported(TimePickerControlData* b)
    {
        return true;
    }

    /// <summary>
    /// Same construct pattern. The 2216-byte size must match the TimePickerControlData layout.
    /// </summary>
    internal static CObject* CreateTimePickerControl()
    {
        var ptr = (TimePickerControlData*)AllocateRaw(2216ul);
        var flag = false;
        try
        {
            if (ptr != null)
            {
                var created = ConstructTimePickerControl(ptr);
                flag = true;
                return (CObject*)created;
            }

            flag = true;
            return null;
        }
        finally
        {
            if (!flag)
            {
                FreeRaw(ptr);
            }
        }
    }

    internal static CRuntimeClass* GetTimePickerRuntimeClass()
    {
        return GetDataEntryClassInfo();
    }

    /// <summary>
    /// Builds a new default time picker, independent of b.
    /// </summary>
    internal static ObjectData* CreateTimePickerObjectData(TimePickerControlData* b)
    {
        var ptr = (TimePickerControlData*)AllocateRaw(2216ul);
        var flag = false;
        try
        {
            if (ptr != null)
            {
                var created = ConstructTimePickerControl(ptr);
                flag = true;
                return (ObjectData*)created;
            }

            flag = true;
            return null;
        }
        finally
        {
            if (!flag)
            {
                FreeRaw(ptr);
            }
        }
    }

    internal static void InitTimePickerDisplayProperties(TimePickerControlData* b, ObjectDisplayProperties* displayProperties)
    {
        InitBaseDisplayProperties((ObjectData*)b, displayProperties);
        if (ShouldSetDisplayIcon(displayProperties))
        {
            SetDisplayIconId(displayProperties, 33220);
        }
    }

    internal static void TimePickerSetParent(TimePickerControlData* b, CWnd* pParent)
    {
    }

    internal static int GetTimePickerCommandId(TimePickerControlData* b)
    {
        return 51;
    }

    internal static bool TimePickerIsEnabled(TimePickerControlData* b)
    {
        return true;
    }

    internal static int GetTimePickerFlagCode(TimePickerControlData* b)
    {
        return 3;
    }

    internal static bool TimePickerIsVisible(TimePickerControlData* b)
    {
        return true;
    }

    internal static int GetTimePickerStyleCode(TimePickerControlData* b)
    {
        return 5812;
    }

    internal static int GetTimePickerExStyle(TimePickerControlData* b)
    {
        return 524290;
    }

    internal static int GetTimePickerPromptId(TimePickerControlData* b)
    {
        return 16044;
    }

    internal static bool TimePickerHasTabStop(TimePickerControlData* b)
    {
        return true;
    }

    internal static bool TimePickerAllowsInput(TimePickerControlData* b)
    {
        return true;
    }

    internal static int GetTimePickerLockOption(TimePickerControlData* b, bool bCheckLock)
    {
        return 2;
    }

    internal static int GetTimePickerClassId(TimePickerControlData* b)
    {
        return 88619;
    }

    internal static ObjectData.SizeSupport GetTimePickerSizeSupport(TimePickerControlData* b)
    {
        return ObjectData.SizeSupport.WidthVariable;
    }

    internal static uint GetTimePickerFlagMask(TimePickerControlData* b)
    {
        return 267u;
    }

    /// <summary>
    /// Always returns null, so callers must handle a missing reference.
    /// </summary>
    internal static WinFormsControlRef* GetWinFormsControlRef(WinFormsDataEntryControl* b)
    {
        return null;
    }

    internal static Control GetHostedControl(WinFormsControlRef* b)
    {
        return GetHostedControlCore(b);
    }

    internal static bool TableLayoutIsSupported(TableLayoutPage* b)
    {
        return true;
    }

    internal static void DisposeMfcAdapter(MfcAdapterRef* b)
    {
        DestroyNativeWindow((CWnd*)b);
    }

    /// <summary>
    /// Same GCHandle slot protocol as the data-values handle: allocate with no target, set the
    /// delegate, then free exactly once.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static TableDataHandle* AllocateTableDataHandle(TableDataHandle* b)
    {
        var handle = (IntPtr)GCHandle.Alloc(null);
        *(long*)b = (long)handle;
        return b;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeTableDataHandle(TableDataHandle* b)
    {
        // Zeroing after Free leaves the slot empty, matching FreeDataValuesHandle.
        var handle = (GCHandle)new IntPtr(*(long*)b);
        handle.Free();
        *(long*)b = 0L;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static TableDataHandle* SetTableDataDelegate(TableDataHandle* b, TableDataPage.delegate_proxy_type t)
    {
        var handle = (GCHandle)new IntPtr(*(long*)b);
        // The delegate stays rooted until FreeTableDataHandle runs.
        handle.Target = t;
        return b;
    }

    [SecuritySafeCritical]
    internal static TableDataPage.delegate_proxy_type GetTableDataDelegate(TableDataHandle* b)
    {
        var handle = (GCHandle)new IntPtr(*(long*)b);
        return (TableDataPage.delegate_proxy_type)handle.Target;
    }

    [SecuritySafeCritical]
    internal static TableDataPage.delegate_proxy_type GetTableDataTarget(TableDataHandle* b)
    {
        var handle = (GCHandle)new IntPtr(*(long*)b);
        return (TableDataPage.delegate_proxy_type)handle.Target;
    }
}
