/*
 * Connects native objects to managed code for a layer list and for several data-entry controls.
 * The layer-list methods never read their self pointer. Every call goes to the single shared
 * LayerListGlobals.gUserControl, so all native layer lists drive the same managed control. Each
 * data-entry type (calendar, checkbox, date picker, number, radio button, time picker) has
 * factories that allocate a fixed byte count, construct in place and free the block if
 * construction throws, plus getters that return fixed values. The data-values, record-picker and
 * table-data slots hold a GCHandle stored as a 64-bit integer in native memory, so the handle must
 * be allocated before any Set or Get and freed once afterwards.
 */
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
    /// Allocates 304 bytes and constructs a layer list in place. If AllocateRaw returns null, the
    /// method returns null without constructing anything. If ConstructLayerList throws, constructed
    /// is still false, so the finally block frees the block and the exception propagates without
    /// leaking it.
    /// </summary>
    internal static CObject* CreateLayerList()
    {
        var memory = (LayerListCtrl*)AllocateRaw(304ul);
        var constructed = false;
        try
        {
            if (memory != null)
            {
                var created = ConstructLayerList(memory);
                constructed = true;
                return (CObject*)created;
            }

            // The flag is set on the null path too, so the finally block never passes a null
            // pointer to FreeRaw.
            constructed = true;
            return null;
        }
        finally
        {
            if (!constructed)
            {
                FreeRaw(memory);
            }
        }
    }

    internal static CRuntimeClass* GetLayerListRuntimeClass()
    {
        return GetLayerListClassInfo();
    }

    /// <summary>
    /// self is not read, so every layer list reports the same base message map.
    /// </summary>
    internal static AFX_MSGMAP* GetLayerListMessageMap(LayerListCtrl* self)
    {
        return GetLayerListBaseMessageMap();
    }

    /// <summary>
    /// Turns a native GUID into a layer position. The managed indexer looks the layer up by Guid,
    /// and IndexOf then gives its position, which becomes the active index. An unknown GUID leaves
    /// the current selection unchanged.
    /// </summary>
    internal static void SelectLayerById(LayerListCtrl* self, _GUID* id)
    {
        var guid = ToManagedGuid(*id);
        var layers = LayerListGlobals.gUserControl.Layers;
        var layer = layers[guid];
        // Casting to object makes this a reference null test, which bypasses any == overload on
        // the layer type.
        if ((object)layer != null)
        {
            var index = layers.IndexOf(layer);
            LayerListGlobals.gUserControl.ActiveLayerIndex = index;
        }
    }

    /// <summary>
    /// The index goes unchanged to the shared control's ActiveLayerIndex setter, so any range
    /// handling is left to that setter.
    /// </summary>
    internal static void SelectLayerByIndex(LayerListCtrl* self, int index)
    {
        LayerListGlobals.gUserControl.ActiveLayerIndex = index;
    }

    /// <summary>
    /// Copies the shared control's active layer into the caller's buffer. pActiveLayer must point
    /// to writable DesignLayerData.
    /// </summary>
    internal static void GetActiveLayer(LayerListCtrl* self, DesignLayerData* pActiveLayer)
    {
        var activeLayer = LayerListGlobals.gUserControl.ActiveLayer;
        CopyLayerItemToData(pActiveLayer, activeLayer);
    }

    /// <summary>
    /// The result is always 1, and lParam is ignored.
    /// </summary>
    internal static long OnLayerCommand(LayerListCtrl* self, ulong wParam, long lParam)
    {
        // Only the low 32 bits of wParam survive the cast: a wParam of 0x1_0000_0005 runs command
        // 5.
        ExecuteLayerCommand(self, (int)wParam);
        return 1L;
    }

    internal static void RefreshLayerToolbar(LayerListCtrl* self)
    {
        LayerListGlobals.gUserControl.RefreshToolbar();
    }

    internal static void InvokeOnDispatcher(LayerListCtrl* self)
    {
        LayerListGlobals.gUserControl.DispatcherInvoke();
    }

    internal static int GetLayerCount(LayerListCtrl* self)
    {
        return LayerListGlobals.gUserControl.LayerCount;
    }

    /// <summary>
    /// Rename mode starts only when CanRenameLayer, called with a zero second argument, allows it.
    /// Otherwise the call does nothing.
    /// </summary>
    internal static void BeginLayerRename(LayerListCtrl* self)
    {
        var canRename = CanRenameLayer(self, 0L);
        if (canRename)
        {
            LayerListGlobals.gUserControl.BeginRenameMode();
        }
    }

    internal static void ScrollLayerIntoView(LayerListCtrl* self, int index)
    {
        LayerListGlobals.gUserControl.ScrollIntoView(index);
    }

    internal static void UpdateLayerHeadersVisibility(LayerListCtrl* self)
    {
        LayerListGlobals.gUserControl.UpdateLayerHeadersShown();
    }

    internal static void ApplyLayerListTheme(LayerListCtrl* self)
    {
        ThemeApplicator.ApplyTheme(LayerListGlobals.gUserControl);
    }

    /// <summary>
    /// Frees the map entry by treating its start as a native string reference and destroying that
    /// string.
    /// </summary>
    internal static void ReleaseLayerAssoc(LayerAssocMap.CAssoc* self)
    {
        DestroyNativeString((ATL.NativeStringRef*)self);
    }

    /// <summary>
    /// Reads exactly 8 bytes straight into the point, enough for its two 32-bit coordinates. A
    /// short read throws an archive exception instead of returning a half-filled point. On success
    /// it returns the same archive, so reads can be chained.
    /// </summary>
    internal static CArchive* ReadPointFromArchive(CArchive* ar, tagPOINT* point)
    {
        var bytesRead = ReadArchiveBytes(ar, point, 8u);
        if (bytesRead != 8u)
        {
            AfxThrowArchiveException(3, 0L);
        }

        return ar;
    }

    /// <summary>
    /// RegisterWindowMessageW returns the same id for the same name within a session, or 0 on
    /// failure. This must run before registeredMessageId is used to send or compare messages.
    /// </summary>
    internal static void RegisterMessageId()
    {
        registeredMessageId = RegisterWindowMessageW(registeredMessageName);
    }

    internal static bool CalendarIsSupported(CalendarControlData* self)
    {
        return true;
    }

    /// <summary>
    /// Same allocate, construct and free-on-throw sequence as the layer list, with a 2208-byte
    /// block for the calendar.
    /// </summary>
    internal static CObject* CreateCalendarControl()
    {
        var memory = (CalendarControlData*)AllocateRaw(2208ul);
        var constructed = false;
        try
        {
            if (memory != null)
            {
                var created = ConstructCalendarControl(memory);
                constructed = true;
                return (CObject*)created;
            }

            constructed = true;
            return null;
        }
        finally
        {
            if (!constructed)
            {
                FreeRaw(memory);
            }
        }
    }

    /// <summary>
    /// Returns the same shared data-entry runtime class as the checkbox, date picker, number, radio
    /// button and time picker getters, so that class alone does not tell these types apart.
    /// </summary>
    internal static CRuntimeClass* GetCalendarRuntimeClass()
    {
        return GetDataEntryClassInfo();
    }

    /// <summary>
    /// Creates a fresh calendar control rather than copying self. The argument is unused, so the
    /// new object starts from constructor defaults.
    /// </summary>
    internal static ObjectData* CreateCalendarObjectData(CalendarControlData* self)
    {
        // Same sequence as CreateCalendarControl; only the pointer type of the result differs.
        var memory = (CalendarControlData*)AllocateRaw(2208ul);
        var constructed = false;
        try
        {
            if (memory != null)
            {
                var created = ConstructCalendarControl(memory);
                constructed = true;
                return (ObjectData*)created;
            }

            constructed = true;
            return null;
        }
        finally
        {
            if (!constructed)
            {
                FreeRaw(memory);
            }
        }
    }

    /// <summary>
    /// The base properties are filled first, and the calendar icon is written afterwards, so it
    /// takes precedence over whatever the base step left. It is written only when
    /// ShouldSetDisplayIcon says an icon is wanted.
    /// </summary>
    internal static void InitCalendarDisplayProperties(CalendarControlData* self, ObjectDisplayProperties* displayProperties)
    {
        InitBaseDisplayProperties((ObjectData*)self, displayProperties);
        if (ShouldSetDisplayIcon(displayProperties))
        {
            SetDisplayIconId(displayProperties, 33221);
        }
    }

    /// <summary>
    /// No-op: pParent is ignored and the calendar keeps no parent window.
    /// </summary>
    internal static void CalendarSetParent(CalendarControlData* self, CWnd* pParent)
    {
    }

    internal static int GetCalendarCommandId(CalendarControlData* self)
    {
        return 52;
    }

    internal static bool CalendarCanRotate(CalendarControlData* self)
    {
        return true;
    }

    internal static bool CalendarCanFlip(CalendarControlData* self)
    {
        return false;
    }

    internal static bool CalendarCanCrop(CalendarControlData* self)
    {
        return true;
    }

    internal static int GetCalendarStyleCode(CalendarControlData* self)
    {
        return 5808;
    }

    internal static int GetCalendarExStyle(CalendarControlData* self)
    {
        return 524291;
    }

    internal static int GetCalendarPromptId(CalendarControlData* self)
    {
        return 16041;
    }

    internal static bool CalendarIsLocked(CalendarControlData* self)
    {
        return false;
    }

    internal static bool CalendarIsHidden(CalendarControlData* self)
    {
        return false;
    }

    internal static ObjectData.BackgroundMode GetCalendarBackgroundMode(CalendarControlData* self)
    {
        return ObjectData.BackgroundMode.Automatic;
    }

    /// <summary>
    /// bCheckLock is ignored. Every control type here returns 2 regardless of the flag.
    /// </summary>
    internal static int GetCalendarLockOption(CalendarControlData* self, bool bCheckLock)
    {
        return 2;
    }

    /// <summary>
    /// The same value as GetDatePickerClassId, so the class id alone does not tell a calendar from
    /// a date picker.
    /// </summary>
    internal static int GetCalendarClassId(CalendarControlData* self)
    {
        return 88616;
    }

    internal static ObjectData.SizeSupport GetCalendarSizeSupport(CalendarControlData* self)
    {
        return ObjectData.SizeSupport.WidthVariable;
    }

    internal static ObjectData.SizeMode GetCalendarSizeMode(CalendarControlData* self)
    {
        return ObjectData.SizeMode.Custom;
    }

    /// <summary>
    /// The calendar mask is 256, while the date picker, number and time picker masks are 267.
    /// </summary>
    internal static uint GetCalendarFlagMask(CalendarControlData* self)
    {
        return 256u;
    }

    internal static bool CheckboxIsSupported(CheckboxControlData* self)
    {
        return true;
    }

    /// <summary>
    /// Uses a 2232-byte block, otherwise the same allocate, construct and free-on-throw sequence as
    /// the other factories.
    /// </summary>
    internal static CObject* CreateCheckboxControl()
    {
        var memory = (CheckboxControlData*)AllocateRaw(2232ul);
        var constructed = false;
        try
        {
            if (memory != null)
            {
                var created = ConstructCheckboxControl(memory);
                constructed = true;
                return (CObject*)created;
            }

            constructed = true;
            return null;
        }
        finally
        {
            if (!constructed)
            {
                FreeRaw(memory);
            }
        }
    }

    internal static CRuntimeClass* GetCheckboxRuntimeClass()
    {
        return GetDataEntryClassInfo();
    }

    /// <summary>
    /// Builds a new default checkbox. The self argument is not copied.
    /// </summary>
    internal static ObjectData* CreateCheckboxObjectData(CheckboxControlData* self)
    {
        // Same sequence as CreateCheckboxControl, returned as ObjectData instead of CObject.
        var memory = (CheckboxControlData*)AllocateRaw(2232ul);
        var constructed = false;
        try
        {
            if (memory != null)
            {
                var created = ConstructCheckboxControl(memory);
                constructed = true;
                return (ObjectData*)created;
            }

            constructed = true;
            return null;
        }
        finally
        {
            if (!constructed)
            {
                FreeRaw(memory);
            }
        }
    }

    /// <summary>
    /// Base properties first, then the checkbox icon, and only when ShouldSetDisplayIcon agrees.
    /// </summary>
    internal static void InitCheckboxDisplayProperties(CheckboxControlData* self, ObjectDisplayProperties* displayProperties)
    {
        InitBaseDisplayProperties((ObjectData*)self, displayProperties);
        if (ShouldSetDisplayIcon(displayProperties))
        {
            SetDisplayIconId(displayProperties, 33211);
        }
    }

    internal static int GetCheckboxCommandId(CheckboxControlData* self)
    {
        return 7;
    }

    /// <summary>
    /// Unlike the calendar, the checkbox reports that it cannot rotate.
    /// </summary>
    internal static bool CheckboxCanRotate(CheckboxControlData* self)
    {
        return false;
    }

    internal static bool CheckboxIsLocked(CheckboxControlData* self)
    {
        return false;
    }

    internal static bool CheckboxAllowsResize(CheckboxControlData* self)
    {
        return true;
    }

    internal static bool CheckboxIsHidden(CheckboxControlData* self)
    {
        return false;
    }

    internal static int GetCheckboxStyleCode(CheckboxControlData* self)
    {
        return 5799;
    }

    internal static int GetCheckboxExStyle(CheckboxControlData* self)
    {
        return 524288;
    }

    internal static int GetCheckboxPromptId(CheckboxControlData* self)
    {
        return 16031;
    }

    internal static bool CheckboxIsVisible(CheckboxControlData* self)
    {
        return true;
    }

    internal static bool CheckboxIsEnabledByDefault(CheckboxControlData* self)
    {
        return true;
    }

    internal static int GetCheckboxLockOption(CheckboxControlData* self, bool bCheckLock)
    {
        return 2;
    }

    /// <summary>
    /// Shares 88300 with GetRadioButtonClassId.
    /// </summary>
    internal static int GetCheckboxClassId(CheckboxControlData* self)
    {
        return 88300;
    }

    internal static ObjectData.SizeSupport GetCheckboxSizeSupport(CheckboxControlData* self)
    {
        return ObjectData.SizeSupport.WidthVariable;
    }

    internal static bool CheckboxHasTabStop(CheckboxControlData* self)
    {
        return true;
    }

    /// <summary>
    /// Destroys the native window by treating self as a CWnd, which requires that self begins with
    /// a CWnd.
    /// </summary>
    internal static void DisposeMfcWindow(MfcWindowRef* self)
    {
        DestroyNativeWindow((CWnd*)self);
    }

    /// <summary>
    /// No-op: the page needs no native initialization here.
    /// </summary>
    internal static void InitDataValuesPage(DataValuesPage* self)
    {
    }

    /// <summary>
    /// Reserves a GCHandle with no target and stores it in the first 8 bytes of self. A delegate
    /// is attached later through SetDataValuesDelegate. The handle must be released with
    /// FreeDataValuesHandle, or the slot leaks.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static RecordPickerHandle* AllocateRecordPickerHandle(RecordPickerHandle* self)
    {
        // GCHandle.Alloc without a type argument creates a Normal handle. It keeps a later target
        // reachable without pinning it.
        var handle = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)handle;
        return self;
    }

    /// <summary>
    /// Reads the handle back from the first 8 bytes of self and casts its target. It returns null
    /// while no target is set, and throws InvalidCastException if the target is some other type. If
    /// the slot is 0 because the handle was freed, converting it back to a GCHandle throws.
    /// </summary>
    [SecuritySafeCritical]
    internal static RecordPickerColumnInfo GetRecordPickerColumnInfo(RecordPickerHandle* self)
    {
        var handle = (GCHandle)new IntPtr(*(long*)self);
        return (RecordPickerColumnInfo)handle.Target;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static DataValuesHandle* AllocateDataValuesHandle(DataValuesHandle* self)
    {
        var handle = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)handle;
        return self;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeDataValuesHandle(DataValuesHandle* self)
    {
        var handle = (GCHandle)new IntPtr(*(long*)self);
        handle.Free();
        *(long*)self = 0L;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static DataValuesHandle* SetDataValuesDelegate(
        DataValuesHandle*                   self,
        DataValuesPage.delegate_proxy_type  target)
    {
        // Assigning Target swaps the referenced delegate but keeps the same handle, so the stored
        // integer in self stays valid and needs no rewrite.
        var handle = (GCHandle)new IntPtr(*(long*)self);
        handle.Target = target;
        return self;
    }

    [SecuritySafeCritical]
    internal static DataValuesPage.delegate_proxy_type GetDataValuesDelegate(
        DataValuesHandle* self)
    {
        // Returns null until SetDataValuesDelegate has stored a target.
        var handle = (GCHandle)new IntPtr(*(long*)self);
        return (DataValuesPage.delegate_proxy_type)handle.Target;
    }

    [SecuritySafeCritical]
    internal static DataValuesPage.delegate_proxy_type GetDataValuesTarget(
        DataValuesHandle* self)
    {
        var handle = (GCHandle)new IntPtr(*(long*)self);
        return (DataValuesPage.delegate_proxy_type)handle.Target;
    }

    /// <summary>
    /// Forwards self to GetManagedPropertyPage and returns its page.
    /// </summary>
    internal static DataEntryItemValuesPropertyPage GetEntryItemValuesPropertyPage(MfcWindowRef* self)
    {
        return GetManagedPropertyPage(self);
    }

    internal static bool DatePickerIsSupported(DatePickerControlData* self)
    {
        return true;
    }

    /// <summary>
    /// Date picker blocks are 2224 bytes, the same size the number control uses.
    /// </summary>
    internal static CObject* CreateDatePickerControl()
    {
        var memory = (DatePickerControlData*)AllocateRaw(2224ul);
        var constructed = false;
        try
        {
            if (memory != null)
            {
                var created = ConstructDatePickerControl(memory);
                constructed = true;
                return (CObject*)created;
            }

            constructed = true;
            return null;
        }
        finally
        {
            if (!constructed)
            {
                FreeRaw(memory);
            }
        }
    }

    internal static CRuntimeClass* GetDatePickerRuntimeClass()
    {
        return GetDataEntryClassInfo();
    }

    /// <summary>
    /// Builds a new default date picker, independent of self.
    /// </summary>
    internal static ObjectData* CreateDatePickerObjectData(DatePickerControlData* self)
    {
        // Same sequence as CreateDatePickerControl, returned as ObjectData.
        var memory = (DatePickerControlData*)AllocateRaw(2224ul);
        var constructed = false;
        try
        {
            if (memory != null)
            {
                var created = ConstructDatePickerControl(memory);
                constructed = true;
                return (ObjectData*)created;
            }

            constructed = true;
            return null;
        }
        finally
        {
            if (!constructed)
            {
                FreeRaw(memory);
            }
        }
    }

    /// <summary>
    /// Base properties first, then the date picker icon if ShouldSetDisplayIcon allows it.
    /// </summary>
    internal static void InitDatePickerDisplayProperties(DatePickerControlData* self, ObjectDisplayProperties* displayProperties)
    {
        InitBaseDisplayProperties((ObjectData*)self, displayProperties);
        if (ShouldSetDisplayIcon(displayProperties))
        {
            SetDisplayIconId(displayProperties, 33218);
        }
    }

    /// <summary>
    /// No-op: pParent is ignored.
    /// </summary>
    internal static void DatePickerSetParent(DatePickerControlData* self, CWnd* pParent)
    {
    }

    internal static int GetDatePickerCommandId(DatePickerControlData* self)
    {
        return 50;
    }

    internal static bool DatePickerAllowsInput(DatePickerControlData* self)
    {
        return true;
    }

    /// <summary>
    /// Returns 3, the same flag code as the number control and the time picker.
    /// </summary>
    internal static int GetDatePickerFlagCode(DatePickerControlData* self)
    {
        return 3;
    }

    internal static bool DatePickerIsEnabled(DatePickerControlData* self)
    {
        return true;
    }

    internal static int GetDatePickerStyleCode(DatePickerControlData* self)
    {
        return 5807;
    }

    /// <summary>
    /// The extended-style values of checkbox, date picker, time picker, calendar and number control
    /// run from 524288 to 524292. The radio button uses 1048576.
    /// </summary>
    internal static int GetDatePickerExStyle(DatePickerControlData* self)
    {
        return 524289;
    }

    internal static int GetDatePickerPromptId(DatePickerControlData* self)
    {
        return 16039;
    }

    internal static bool DatePickerIsVisible(DatePickerControlData* self)
    {
        return true;
    }

    internal static bool DatePickerHasTabStop(DatePickerControlData* self)
    {
        return true;
    }

    internal static int GetDatePickerLockOption(DatePickerControlData* self, bool bCheckLock)
    {
        return 2;
    }

    internal static int GetDatePickerClassId(DatePickerControlData* self)
    {
        return 88616;
    }

    internal static ObjectData.SizeSupport GetDatePickerSizeSupport(DatePickerControlData* self)
    {
        return ObjectData.SizeSupport.WidthVariable;
    }

    internal static uint GetDatePickerFlagMask(DatePickerControlData* self)
    {
        return 267u;
    }

    /// <summary>
    /// Dialog views drag selections exactly as the base object view does. self is passed on as an
    /// ObjectView.
    /// </summary>
    internal static void DragDialogSelection(DialogView* self, CPoint* startPos, CPoint* currPos)
    {
        DragObjectSelection((ObjectView*)self, startPos, currPos);
    }

    /// <summary>
    /// The AfxGetModuleState result is discarded. LoadCursorW with a zero instance loads a stock
    /// system cursor, and pt is not read. SetCursor makes that cursor current and returns the
    /// previously active cursor, which is what this method hands back.
    /// </summary>
    internal static HICON__* GetDialogDragCursor(DialogView* self, UnitPoint* pt)
    {
        AfxGetModuleState();
        var cursor = LoadCursorW(0L, 32512L);
        return SetCursor(cursor);
    }

    /// <summary>
    /// Dialog views always refuse drops.
    /// </summary>
    internal static bool DialogViewAllowsDrop(DialogView* self)
    {
        return false;
    }

    /// <summary>
    /// Always 0. The resize flag makes no difference.
    /// </summary>
    internal static int GetDialogViewHitCode(DialogView* self, bool resize)
    {
        return 0;
    }

    internal static bool DialogViewIsReadOnly(DialogView* self)
    {
        return false;
    }

    /// <summary>
    /// Allocates 320 bytes and constructs a list item with true as the second argument. The
    /// free-on-throw handling matches the other factories.
    /// </summary>
    internal static CObject* CreateListItemData()
    {
        var memory = (ListItemData*)AllocateRaw(320ul);
        var constructed = false;
        try
        {
            if (memory != null)
            {
                var created = ConstructListItem(memory, true);
                constructed = true;
                return (CObject*)created;
            }

            constructed = true;
            return null;
        }
        finally
        {
            if (!constructed)
            {
                FreeRaw(memory);
            }
        }
    }

    internal static CRuntimeClass* GetListItemRuntimeClass()
    {
        return GetListItemClassInfo();
    }

    /// <summary>
    /// Picks the serializer by archive version, then adds a trailer for newer archives. Version
    /// 120000 takes the current path plus the trailer; 100000 takes the legacy path plus the
    /// trailer; 80000 takes the legacy path with no trailer. Reading and writing must make the same
    /// choices, or the fields would fall out of step.
    /// </summary>
    internal static void SerializeListItem(ListItemData* self, SArchive* ar)
    {
        var version = GetArchiveVersion(ar);
        if (version >= 111031u)
        {
            SerializeListItemCurrent(self, ar);
        }
        else
        {
            SerializeListItemLegacy(self, ar);
        }

        if (version >= 87803u)
        {
            SerializeArchiveTrailer(ar);
        }
    }

    /// <summary>
    /// Like ReleaseLayerAssoc, it destroys the string at the start of the dialog map entry.
    /// </summary>
    internal static void ReleaseDialogAssoc(DialogAssocMap.CAssoc* self)
    {
        DestroyNativeString((ATL.NativeStringRef*)self);
    }

    /// <summary>
    /// Destroys self as a CWnd, the same way DisposeMfcWindow does.
    /// </summary>
    internal static void DisposeMfcControl(MfcControlRef* self)
    {
        DestroyNativeWindow((CWnd*)self);
    }

    internal static bool NumberIsSupported(NumberControlData* self)
    {
        return true;
    }

    /// <summary>
    /// Number controls use a 2224-byte block and the shared allocate, construct and free-on-throw
    /// sequence.
    /// </summary>
    internal static CObject* CreateNumberControl()
    {
        var memory = (NumberControlData*)AllocateRaw(2224ul);
        var constructed = false;
        try
        {
            if (memory != null)
            {
                var created = ConstructNumberControl(memory);
                constructed = true;
                return (CObject*)created;
            }

            constructed = true;
            return null;
        }
        finally
        {
            if (!constructed)
            {
                FreeRaw(memory);
            }
        }
    }

    internal static CRuntimeClass* GetNumberRuntimeClass()
    {
        return GetDataEntryClassInfo();
    }

    /// <summary>
    /// Builds a new default number control, independent of self.
    /// </summary>
    internal static ObjectData* CreateNumberObjectData(NumberControlData* self)
    {
        // Same sequence as CreateNumberControl, returned as ObjectData.
        var memory = (NumberControlData*)AllocateRaw(2224ul);
        var constructed = false;
        try
        {
            if (memory != null)
            {
                var created = ConstructNumberControl(memory);
                constructed = true;
                return (ObjectData*)created;
            }

            constructed = true;
            return null;
        }
        finally
        {
            if (!constructed)
            {
                FreeRaw(memory);
            }
        }
    }

    /// <summary>
    /// Base properties first, then the number icon when ShouldSetDisplayIcon allows it.
    /// </summary>
    internal static void InitNumberDisplayProperties(NumberControlData* self, ObjectDisplayProperties* displayProperties)
    {
        InitBaseDisplayProperties((ObjectData*)self, displayProperties);
        if (ShouldSetDisplayIcon(displayProperties))
        {
            SetDisplayIconId(displayProperties, 33222);
        }
    }

    internal static int GetNumberCommandId(NumberControlData* self)
    {
        return 53;
    }

    internal static bool NumberAllowsInput(NumberControlData* self)
    {
        return true;
    }

    internal static bool NumberIsEnabled(NumberControlData* self)
    {
        return true;
    }

    internal static int GetNumberFlagCode(NumberControlData* self)
    {
        return 3;
    }

    internal static bool NumberIsVisible(NumberControlData* self)
    {
        return true;
    }

    internal static int GetNumberStyleCode(NumberControlData* self)
    {
        return 5818;
    }

    internal static int GetNumberExStyle(NumberControlData* self)
    {
        return 524292;
    }

    internal static int GetNumberPromptId(NumberControlData* self)
    {
        return 16046;
    }

    internal static bool NumberHasBorder(NumberControlData* self)
    {
        return true;
    }

    internal static bool NumberHasTabStop(NumberControlData* self)
    {
        return true;
    }

    internal static int GetNumberLockOption(NumberControlData* self, bool bCheckLock)
    {
        return 2;
    }

    /// <summary>
    /// 88623 is the only class id in this file not shared with another control type.
    /// </summary>
    internal static int GetNumberClassId(NumberControlData* self)
    {
        return 88623;
    }

    internal static ObjectData.SizeSupport GetNumberSizeSupport(NumberControlData* self)
    {
        return ObjectData.SizeSupport.WidthVariable;
    }

    internal static uint GetNumberFlagMask(NumberControlData* self)
    {
        return 267u;
    }

    /// <summary>
    /// Radio buttons take the largest block in this file, 2560 bytes. The free-on-throw handling is
    /// the same as elsewhere.
    /// </summary>
    internal static CObject* CreateRadioButtonControl()
    {
        var memory = (RadioButtonControlData*)AllocateRaw(2560ul);
        var constructed = false;
        try
        {
            if (memory != null)
            {
                var created = ConstructRadioButtonControl(memory);
                constructed = true;
                return (CObject*)created;
            }

            constructed = true;
            return null;
        }
        finally
        {
            if (!constructed)
            {
                FreeRaw(memory);
            }
        }
    }

    internal static CRuntimeClass* GetRadioButtonRuntimeClass()
    {
        return GetDataEntryClassInfo();
    }

    /// <summary>
    /// No-op: pParent is ignored.
    /// </summary>
    internal static void RadioButtonSetParent(RadioButtonControlData* self, CWnd* pParent)
    {
    }

    internal static int GetRadioButtonCommandId(RadioButtonControlData* self)
    {
        return 12;
    }

    /// <summary>
    /// Base properties first, then the radio button icon when ShouldSetDisplayIcon allows it.
    /// </summary>
    internal static void InitRadioButtonDisplayProperties(RadioButtonControlData* self, ObjectDisplayProperties* displayProperties)
    {
        InitBaseDisplayProperties((ObjectData*)self, displayProperties);
        if (ShouldSetDisplayIcon(displayProperties))
        {
            SetDisplayIconId(displayProperties, 33212);
        }
    }

    /// <summary>
    /// Builds a new default radio button, independent of self.
    /// </summary>
    internal static ObjectData* CreateRadioButtonObjectData(RadioButtonControlData* self)
    {
        // Same sequence as CreateRadioButtonControl, returned as ObjectData.
        var memory = (RadioButtonControlData*)AllocateRaw(2560ul);
        var constructed = false;
        try
        {
            if (memory != null)
            {
                var created = ConstructRadioButtonControl(memory);
                constructed = true;
                return (ObjectData*)created;
            }

            constructed = true;
            return null;
        }
        finally
        {
            if (!constructed)
            {
                FreeRaw(memory);
            }
        }
    }

    internal static int GetRadioButtonStyleCode(RadioButtonControlData* self)
    {
        return 1442;
    }

    internal static int GetRadioButtonClassId(RadioButtonControlData* self)
    {
        return 88300;
    }

    internal static int GetRadioButtonExStyle(RadioButtonControlData* self)
    {
        return 1048576;
    }

    internal static int GetRadioButtonPromptId(RadioButtonControlData* self)
    {
        return 5783;
    }

    internal static bool RadioButtonIsEnabled(RadioButtonControlData* self)
    {
        return true;
    }

    internal static bool RadioButtonIsVisible(RadioButtonControlData* self)
    {
        return true;
    }

    /// <summary>
    /// bCheckLock is ignored, as in the other lock-option getters.
    /// </summary>
    internal static int GetRadioButtonLockOption(RadioButtonControlData* self, bool bCheckLock)
    {
        return 2;
    }

    internal static bool RadioButtonHasTabStop(RadioButtonControlData* self)
    {
        return true;
    }

    internal static bool RadioButtonAllowsInput(RadioButtonControlData* self)
    {
        return true;
    }

    internal static bool RadioButtonHasBorder(RadioButtonControlData* self)
    {
        return true;
    }

    internal static bool RadioButtonIsLocked(RadioButtonControlData* self)
    {
        return false;
    }

    internal static bool RadioButtonAllowsResize(RadioButtonControlData* self)
    {
        return true;
    }

    internal static bool TimePickerIsSupported(TimePickerControlData* self)
    {
        return true;
    }

    /// <summary>
    /// Time pickers use a 2216-byte block with the shared allocate, construct and free-on-throw
    /// sequence.
    /// </summary>
    internal static CObject* CreateTimePickerControl()
    {
        var memory = (TimePickerControlData*)AllocateRaw(2216ul);
        var constructed = false;
        try
        {
            if (memory != null)
            {
                var created = ConstructTimePickerControl(memory);
                constructed = true;
                return (CObject*)created;
            }

            constructed = true;
            return null;
        }
        finally
        {
            if (!constructed)
            {
                FreeRaw(memory);
            }
        }
    }

    internal static CRuntimeClass* GetTimePickerRuntimeClass()
    {
        return GetDataEntryClassInfo();
    }

    /// <summary>
    /// Builds a new default time picker, independent of self.
    /// </summary>
    internal static ObjectData* CreateTimePickerObjectData(TimePickerControlData* self)
    {
        // Same sequence as CreateTimePickerControl, returned as ObjectData.
        var memory = (TimePickerControlData*)AllocateRaw(2216ul);
        var constructed = false;
        try
        {
            if (memory != null)
            {
                var created = ConstructTimePickerControl(memory);
                constructed = true;
                return (ObjectData*)created;
            }

            constructed = true;
            return null;
        }
        finally
        {
            if (!constructed)
            {
                FreeRaw(memory);
            }
        }
    }

    /// <summary>
    /// Base properties first, then the time picker icon when ShouldSetDisplayIcon allows it.
    /// </summary>
    internal static void InitTimePickerDisplayProperties(TimePickerControlData* self, ObjectDisplayProperties* displayProperties)
    {
        InitBaseDisplayProperties((ObjectData*)self, displayProperties);
        if (ShouldSetDisplayIcon(displayProperties))
        {
            SetDisplayIconId(displayProperties, 33220);
        }
    }

    /// <summary>
    /// No-op: pParent is ignored.
    /// </summary>
    internal static void TimePickerSetParent(TimePickerControlData* self, CWnd* pParent)
    {
    }

    internal static int GetTimePickerCommandId(TimePickerControlData* self)
    {
        return 51;
    }

    internal static bool TimePickerIsEnabled(TimePickerControlData* self)
    {
        return true;
    }

    internal static int GetTimePickerFlagCode(TimePickerControlData* self)
    {
        return 3;
    }

    internal static bool TimePickerIsVisible(TimePickerControlData* self)
    {
        return true;
    }

    internal static int GetTimePickerStyleCode(TimePickerControlData* self)
    {
        return 5812;
    }

    internal static int GetTimePickerExStyle(TimePickerControlData* self)
    {
        return 524290;
    }

    internal static int GetTimePickerPromptId(TimePickerControlData* self)
    {
        return 16044;
    }

    internal static bool TimePickerHasTabStop(TimePickerControlData* self)
    {
        return true;
    }

    internal static bool TimePickerAllowsInput(TimePickerControlData* self)
    {
        return true;
    }

    internal static int GetTimePickerLockOption(TimePickerControlData* self, bool bCheckLock)
    {
        return 2;
    }

    internal static int GetTimePickerClassId(TimePickerControlData* self)
    {
        return 88619;
    }

    internal static ObjectData.SizeSupport GetTimePickerSizeSupport(TimePickerControlData* self)
    {
        return ObjectData.SizeSupport.WidthVariable;
    }

    /// <summary>
    /// 267 matches the date picker and number masks and differs from the calendar's 256.
    /// </summary>
    internal static uint GetTimePickerFlagMask(TimePickerControlData* self)
    {
        return 267u;
    }

    /// <summary>
    /// Always returns null, whatever self is, so callers must handle a missing reference.
    /// </summary>
    internal static WinFormsControlRef* GetWinFormsControlRef(WinFormsDataEntryControl* self)
    {
        return null;
    }

    /// <summary>
    /// Forwards to GetHostedControlCore, which supplies the managed Control.
    /// </summary>
    internal static Control GetHostedControl(WinFormsControlRef* self)
    {
        return GetHostedControlCore(self);
    }

    internal static bool TableLayoutIsSupported(TableLayoutPage* self)
    {
        return true;
    }

    /// <summary>
    /// Destroys self as a CWnd, the same way the other Dispose helpers do.
    /// </summary>
    internal static void DisposeMfcAdapter(MfcAdapterRef* self)
    {
        DestroyNativeWindow((CWnd*)self);
    }

    /// <summary>
    /// Reserves an empty Normal GCHandle in the first 8 bytes of self, the same protocol as
    /// AllocateDataValuesHandle. It must run before SetTableDataDelegate or either getter reads the
    /// slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static TableDataHandle* AllocateTableDataHandle(TableDataHandle* self)
    {
        var handle = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)handle;
        return self;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeTableDataHandle(TableDataHandle* self)
    {
        // Frees the handle, then zeroes the slot. A second free or a later read then throws when
        // the zero is converted back, rather than touching a released handle.
        var handle = (GCHandle)new IntPtr(*(long*)self);
        handle.Free();
        *(long*)self = 0L;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static TableDataHandle* SetTableDataDelegate(TableDataHandle* self, TableDataPage.delegate_proxy_type target)
    {
        // Replaces the target in place. The handle value stored in self does not change.
        var handle = (GCHandle)new IntPtr(*(long*)self);
        handle.Target = target;
        return self;
    }

    [SecuritySafeCritical]
    internal static TableDataPage.delegate_proxy_type GetTableDataDelegate(TableDataHandle* self)
    {
        // Returns null until a delegate has been set. GetTableDataTarget reads the same slot and
        // returns the same delegate.
        var handle = (GCHandle)new IntPtr(*(long*)self);
        return (TableDataPage.delegate_proxy_type)handle.Target;
    }

    [SecuritySafeCritical]
    internal static TableDataPage.delegate_proxy_type GetTableDataTarget(TableDataHandle* self)
    {
        var handle = (GCHandle)new IntPtr(*(long*)self);
        return (TableDataPage.delegate_proxy_type)handle.Target;
    }
}
