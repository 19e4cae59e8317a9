/*
 * Links native page and window objects to managed objects by keeping GCHandles in native memory
 * slots and passing calls through them. Several slot families share one order of calls. Alloc
 * writes a handle with no target into the slot's first 8 bytes, Set points that handle at an
 * object, Get or Read cast the target back, and Free releases the handle and zeroes the slot.
 * Alloc must therefore come first and Free last. The fill options wrappers take the pointer that
 * CreateFillOptionsForm stored and reach a managed FillOptionsForm through the handle slot at the
 * start of that native object. Other members pass calls on to helper routines, cache registered
 * window message IDs in static fields, turn script item flag bits into numeric codes, and read
 * rich text view values looked up by string.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using ATL;
using BarTender.Managed;
using BarTender.Managed.DataTypes;
using BarTender.Managed.FillOptions;
using BarTender.Managed.Layers;
using BarTender.Managed.RFID;
using Gdiplus;
using Microsoft.VisualC.MFC;
using Seagull.Editors.Script;
using Seagull.Framework.Utility;
using Seagull.Librarian.LocationSetup;
using Seagull.Scales.Configuration;
using ScaleControl = Seagull.Scales.Configuration.ScaleControl;

	internal partial class Module1
	{
		/// <summary>
		/// Every slot reader below treats the first 8 bytes at self as a GCHandle stored as a
		/// 64-bit integer. The slot must have been filled by the matching Alloc method and not yet
		/// freed. A zeroed slot makes the GCHandle conversion throw InvalidOperationException.
		/// </summary>
		[SecuritySafeCritical]
		internal unsafe static DataSourceDataTypePage.delegate_proxy_type ReadDataSourceProxy(DataSourceHandleSlot* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			// The cast throws InvalidCastException if the handle's target is of another type. A
			// null target, as right after Alloc and before any Set, comes back as null.
			return (DataSourceDataTypePage.delegate_proxy_type)handle.Target;
		}

		internal unsafe static DataTypePropertiesPage ReadDataTypePropertiesPage(su* self)
		{
			return abiz(self);
		}

		internal unsafe static void SetFillOptionsParentControl(BtFillOptionsPageManaged* self, HWND__* parentControl)
		{
			// A null parentControl becomes IntPtr.Zero inside the wrapper, so the form gets a
			// wrapper around a zero handle rather than null.
			IntPtr windowHandle = new IntPtr(parentControl);
			// The page pointer is read through GetFillOptionsFormTarget, so the page's first 8
			// bytes must hold a live handle whose target is a FillOptionsForm. Every fill options
			// wrapper below relies on that same slot.
			GetFillOptionsFormTarget((sw*)self).ParentControl = new WindowWrapper(windowHandle);
		}

		internal unsafe static void SetFillOptionsNoColorText(BtFillOptionsPageManaged* self, NativeStringRef* text)
		{
			// The native text is copied into a new managed string, so later changes to the native
			// buffer do not reach the form.
			GetFillOptionsFormTarget((sw*)self).NoColorText = new string(aedi((NativeCharBuffer*)text));
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal unsafe static bool ShowFillOptionsDialog(BtFillOptionsPageManaged* self, HWND__* parent)
		{
			IntPtr windowHandle = new IntPtr(parent);
			// The dialog is shown modally with the native window as its owner. Only
			// DialogResult.OK gives true; Cancel, closing the window or any other result gives
			// false.
			return GetFillOptionsFormTarget((sw*)self).ShowDialog(new WindowWrapper(windowHandle)) == DialogResult.OK;
		}

		internal unsafe static void SetShowColorDropDownCallback(BtFillOptionsPageManaged* self, DelegateShowColorDropDown callback)
		{
			// Called from InitializeFillOptions after native initialization, with a delegate that
			// wraps a native function pointer.
			GetFillOptionsFormTarget((sw*)self).ShowColorDropDownCallback = callback;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal unsafe static bool IsFillModeDefault(BtFillOptionsPageManaged* self)
		{
			// True only when the form's Mode is FillMode.Line; every other mode returns false.
			return GetFillOptionsFormTarget((sw*)self).Mode == FillOptionsForm.FillMode.Line;
		}

		[SecuritySafeCritical]
		[DebuggerStepThrough]
		internal unsafe static sw* AllocFillOptionsFormHandle(sw* self)
		{
			// GCHandle.Alloc(null) makes a Normal handle with no target. A Normal handle keeps
			// whatever target Set gives it alive until Free runs, so the managed object cannot be
			// collected while the native side holds the slot.
			IntPtr handlePointer = (IntPtr)GCHandle.Alloc(null);
			*(long*)self = (long)handlePointer.ToPointer();
			return self;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static void FreeFillOptionsFormHandle(sw* self)
		{
			// The handle is released first and the slot is zeroed afterwards. The zero marks the
			// slot as empty, so a later read fails with an exception instead of using a released
			// handle.
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			handle.Free();
			*(long*)self = 0L;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static sw* SetFillOptionsFormTarget(sw* self, FillOptionsForm target)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			// Setting Target reuses the handle made by AllocFillOptionsFormHandle. Any previous
			// target is replaced and is no longer held by this slot.
			handle.Target = target;
			return self;
		}

		[SecuritySafeCritical]
		internal unsafe static FillOptionsForm GetFillOptionsFormTarget(sw* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			// This is the shared entry point for the fill options wrappers above. They cast their
			// page pointer to sw*, so the page's leading 8 bytes serve as this slot.
			return (FillOptionsForm)handle.Target;
		}

		internal unsafe static AFX_MSGMAP* GetModifyRfidMessageMap(ModifyRFIDPage* self)
		{
			// The self argument is not passed on; the map comes from abki alone.
			return abki();
		}

		internal unsafe static void DetachCWndSx(sx* self)
		{
			// The object is handed to aeln as a CWnd*, so it must be usable as a CWnd.
			aeln((CWnd*)self);
		}

		[SecuritySafeCritical]
		[DebuggerStepThrough]
		internal unsafe static sy* AllocRfidEncoderHandle(sy* self)
		{
			// Same Alloc, Set, Get and Free order as the fill options slot, here holding
			// RFIDEncoderProperties.
			IntPtr handlePointer = (IntPtr)GCHandle.Alloc(null);
			*(long*)self = (long)handlePointer.ToPointer();
			return self;
		}

		[SecurityCritical]
		[DebuggerStepThrough]
		internal unsafe static void FreeRfidEncoderHandle(sy* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			handle.Free();
			*(long*)self = 0L;
		}

		[SecurityCritical]
		[DebuggerStepThrough]
		internal unsafe static sy* SetRfidEncoderProperties(sy* self, RFIDEncoderProperties target)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			handle.Target = target;
			return self;
		}

		[SecuritySafeCritical]
		internal unsafe static RFIDEncoderProperties GetRfidEncoderProperties(sy* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			return (RFIDEncoderProperties)handle.Target;
		}

		[SecuritySafeCritical]
		internal unsafe static RFIDEncoderProperties ReadRfidEncoderProperties(sy* self)
		{
			// Reads the slot exactly as GetRfidEncoderProperties does.
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			return (RFIDEncoderProperties)handle.Target;
		}

		[SecuritySafeCritical]
		[DebuggerStepThrough]
		internal unsafe static nb* AllocListBoxProxyHandle(nb* self)
		{
			// Same slot pattern, holding a list box page delegate proxy.
			IntPtr handlePointer = (IntPtr)GCHandle.Alloc(null);
			*(long*)self = (long)handlePointer.ToPointer();
			return self;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static void FreeListBoxProxyHandle(nb* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			handle.Free();
			*(long*)self = 0L;
		}

		[SecurityCritical]
		[DebuggerStepThrough]
		internal unsafe static nb* SetListBoxProxy(nb* self, ListBoxPage.delegate_proxy_type target)
		{
			// While this slot holds the delegate proxy, the handle keeps it alive.
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			handle.Target = target;
			return self;
		}

		[SecuritySafeCritical]
		internal unsafe static ListBoxPage.delegate_proxy_type GetListBoxProxy(nb* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			return (ListBoxPage.delegate_proxy_type)handle.Target;
		}

		[SecuritySafeCritical]
		internal unsafe static ListBoxPage.delegate_proxy_type ReadListBoxProxy(nb* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			return (ListBoxPage.delegate_proxy_type)handle.Target;
		}

		internal unsafe static AFX_MSGMAP* GetScalePageMessageMap(ScalePage* self)
		{
			return abmx();
		}

		internal unsafe static void DetachScaleWindow(ta* self)
		{
			aeln((CWnd*)self);
		}

		internal unsafe static void HandleScaleVisibilityChange(ScalePage* self, int bShow, uint nStatus)
		{
			// The same two calls run in this order whatever bShow and nStatus hold: abnj first,
			// then abnd.
			abnj(self);
			abnd(self);
		}

		[DebuggerStepThrough]
		[SecuritySafeCritical]
		internal unsafe static tb* AllocScaleSettingsHandle(tb* self)
		{
			// Same slot pattern, holding ScaleSettings.
			IntPtr handlePointer = (IntPtr)GCHandle.Alloc(null);
			*(long*)self = (long)handlePointer.ToPointer();
			return self;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static void FreeScaleSettingsHandle(tb* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			handle.Free();
			*(long*)self = 0L;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static tb* SetScaleSettings(tb* self, ScaleSettings target)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			handle.Target = target;
			return self;
		}

		[SecuritySafeCritical]
		internal unsafe static ScaleSettings GetScaleSettings(tb* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			return (ScaleSettings)handle.Target;
		}

		[DebuggerStepThrough]
		[SecuritySafeCritical]
		internal unsafe static tc* AllocScalesDepotHandle(tc* self)
		{
			// Same slot pattern, holding a ScalesDepot.
			IntPtr handlePointer = (IntPtr)GCHandle.Alloc(null);
			*(long*)self = (long)handlePointer.ToPointer();
			return self;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static void FreeScalesDepotHandle(tc* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			handle.Free();
			*(long*)self = 0L;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static tc* SetScalesDepot(tc* self, ScalesDepot target)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			handle.Target = target;
			return self;
		}

		[SecuritySafeCritical]
		internal unsafe static ScalesDepot GetScalesDepot(tc* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			return (ScalesDepot)handle.Target;
		}

		[SecuritySafeCritical]
		internal unsafe static ScalesDepot ReadScalesDepot(tc* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			// Reads the slot exactly as GetScalesDepot does.
			return (ScalesDepot)handle.Target;
		}

		[DebuggerStepThrough]
		[SecuritySafeCritical]
		internal unsafe static td* AllocScaleModelsDepotHandle(td* self)
		{
			// Same slot pattern, holding a ScaleModelsDepot.
			IntPtr handlePointer = (IntPtr)GCHandle.Alloc(null);
			*(long*)self = (long)handlePointer.ToPointer();
			return self;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static void FreeScaleModelsDepotHandle(td* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			handle.Free();
			*(long*)self = 0L;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static td* SetScaleModelsDepot(td* self, ScaleModelsDepot target)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			handle.Target = target;
			return self;
		}

		[SecuritySafeCritical]
		internal unsafe static ScaleModelsDepot GetScaleModelsDepot(td* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			return (ScaleModelsDepot)handle.Target;
		}

		[SecuritySafeCritical]
		internal unsafe static ScaleModelsDepot ReadScaleModelsDepot(td* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			// Reads the slot exactly as GetScaleModelsDepot does.
			return (ScaleModelsDepot)handle.Target;
		}

		internal unsafe static ScaleControl GetScaleControl(ta* self)
		{
			return abow(self);
		}

		internal unsafe static BtImageBox GetImageBox(tf* self)
		{
			return abpq(self);
		}

		internal unsafe static int CreateImageBox(tf* self, uint dwStyle, tagRECT* rect, CWnd* pParentWnd, int nID)
		{
			// typeof(BtImageBox) tells abpn which managed control type to use. The style,
			// rectangle, parent and ID pass through unchanged, and abpn's int result is returned
			// as is.
			return abpn(self, typeof(BtImageBox), dwStyle, rect, pParentWnd, nID);
		}

		internal unsafe static void DetachImageBoxWindow(tf* self)
		{
			aeln((CWnd*)self);
		}

		internal unsafe static BtFillOptionsForm* CreateFillOptionsForm(BtFillOptionsForm* self)
		{
			// A 312-byte native block is allocated and then built in place by abjc. If the
			// allocation yields null, no construction runs and null is stored in the slot.
			BtFillOptionsPageManaged* memory = (BtFillOptionsPageManaged*)@new(312UL);
			BtFillOptionsPageManaged* form;
			try
			{
				if (memory != null)
				{
					form = abjc(memory);
				}
				else
				{
					form = null;
				}
			}
			catch
			{
				if (memory != null)
				{
					// If abjc throws, delete releases the raw block before the exception moves on
					// to the caller.
					delete(memory);
				}
				// The slot at self is written only after construction succeeds, so on failure it
				// keeps its previous contents.
				throw;
			}
			*(BtFillOptionsPageManaged**)self = form;
			return self;
		}

		internal unsafe static void DestroyFillOptionsForm(BtFillOptionsForm* self)
		{
			// A null pointer, as stored when allocation failed, is skipped, so destroying an empty
			// slot does nothing.
			BtFillOptionsPageManaged* form = *(BtFillOptionsPageManaged**)self;
			if (form != null)
			{
				// abjd is called on the object before delete frees its memory; the other order
				// would hand abjd a freed block.
				abjd(form);
				delete(form);
			}
		}

		internal unsafe static void InitializeFillOptions(BtFillOptionsForm* self, FillStyleData* fillStyleData)
		{
			// Native initialization with the fill style data runs first; the callback is attached
			// only after it returns.
			abji(*(BtFillOptionsPageManaged**)self, fillStyleData);
			Delegate callback;
			// pbo is a native function pointer. GetDelegateForFunctionPointer wraps it in a
			// DelegateShowColorDropDown so the managed form can call back into native code.
			IntPtr function = new IntPtr(pbo);
			callback = Marshal.GetDelegateForFunctionPointer(function, typeof(DelegateShowColorDropDown));
			// The form's ShowColorDropDownCallback property holds the wrapper delegate from here
			// on.
			SetShowColorDropDownCallback(*(BtFillOptionsPageManaged**)self, (DelegateShowColorDropDown)callback);
		}

		internal unsafe static void SetFillOptionsParent(BtFillOptionsForm* self, HWND__* parentControl)
		{
			// This wrapper and those below read the pointer written by CreateFillOptionsForm, so
			// creation must have succeeded with a non-null object first.
			SetFillOptionsParentControl(*(BtFillOptionsPageManaged**)self, parentControl);
		}

		internal unsafe static void SetFillOptionsText(BtFillOptionsForm* self, NativeStringRef* text)
		{
			SetFillOptionsNoColorText(*(BtFillOptionsPageManaged**)self, text);
		}

		internal unsafe static FillStyleData* GetFillStyleData(BtFillOptionsForm* self)
		{
			// The pointer comes from abjj on the native page object.
			return abjj(*(BtFillOptionsPageManaged**)self);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal unsafe static bool ShowFillOptionsForm(BtFillOptionsForm* self, HWND__* parent)
		{
			return ShowFillOptionsDialog(*(BtFillOptionsPageManaged**)self, parent);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal unsafe static bool IsFillOptionsDefaultMode(BtFillOptionsForm* self)
		{
			return IsFillModeDefault(*(BtFillOptionsPageManaged**)self);
		}

		internal unsafe static CObject* CreateColorPickerButton()
		{
			// A 616-byte block is built by abqf with false as its second argument. A null
			// allocation returns null without construction.
			ColorPickerButton* memory = (ColorPickerButton*)@new(616UL);
			ColorPickerButton* result;
			try
			{
				if (memory != null)
				{
					result = abqf(memory, false);
				}
				else
				{
					result = null;
				}
			}
			catch
			{
				if (memory != null)
				{
					// If construction throws, the raw block is released through
					// ___CxxCallUnwindDelDtor with FreeRaw and the exception is rethrown, so
					// callers never receive a partly built object.
					___CxxCallUnwindDelDtor(&FreeRaw, memory);
				}
				throw;
			}
			// The button is returned as a CObject*, so callers see it only through that base type.
			return (CObject*)result;
		}

		internal unsafe static CRuntimeClass* GetColorPickerRuntimeClass()
		{
			return ahdt();
		}

		internal unsafe static AFX_MSGMAP* GetColorPickerMessageMap(ColorPickerButton* self)
		{
			return abqe();
		}

		internal unsafe static int OnColorPickerCreate(ColorPickerButton* self, tagCREATESTRUCTW* lpCreateStruct)
		{
			// If afnk returns -1, creation stops with -1 and abqv is skipped; otherwise abqv runs
			// and 0 is returned.
			if (afnk((CWnd*)self) == -1)
			{
				return -1;
			}
			abqv(self);
			return 0;
		}

		internal unsafe static void InitializeColorPicker(ColorPickerButton* self)
		{
			// aglq with 0, 11 and 0 runs before ahds and abqv. This path and OnColorPickerCreate
			// both end with abqv.
			aglq((CWnd*)self, 0U, 11U, 0U);
			ahds((CWnd*)self);
			abqv(self);
		}

		internal unsafe static void DestroyColorPickerParts(ColorPickerButton* self)
		{
			// ahdi runs before ahdh.
			ahdi((CWnd*)self);
			ahdh((CWnd*)self);
		}

		internal unsafe static void DeletePenHandle(Pen* self)
		{
			// The pen's first 8 bytes are passed to GdipDeletePen as its native handle, and the
			// status it returns is discarded.
			GdipDeletePen(*(long*)self);
		}

		internal unsafe static void ReleaseTjWindow(tj* self)
		{
			aeln((CWnd*)self);
		}

		internal unsafe static void ReleaseTlWindow(tl* self)
		{
			aeln((CWnd*)self);
		}

		internal unsafe static int GetScriptErrorCode(BtScriptEditorDialog* self, Seagull.Editors.Script.ScriptDocumentItem.ScriptDocumentItemType itemType)
		{
			// Each flag tests one bit of itemType. A value may carry several bits, and the if
			// chain below decides which one wins.
			bool flag64 = ((int)itemType & 64) == 64;
			bool flag1024 = ((int)itemType & 1024) == 1024;
			bool flag512 = ((int)itemType & 512) == 512;
			bool flag2048 = ((int)itemType & 2048) == 2048;
			bool flag4096 = ((int)itemType & 4096) == 4096;
			bool flag8192 = ((int)itemType & 8192) == 8192;
			bool flag16 = ((int)itemType & 16) == 16;
			int result;
			// Priority order is 64, then 1024, then 512, then any of 2048, 4096 or 8192, then 16.
			// For example, itemType 64|1024 gives 64123 because 64 is tested first, and 4096|16
			// gives 64124 because that group comes before 16.
			if (flag64)
			{
				result = 64123;
			}
			else if (flag1024)
			{
				result = 64127;
			}
			else if (flag512)
			{
				result = 64125;
			}
			else if (flag2048 || flag4096 || flag8192)
			{
				result = 64124;
			}
			else if (!flag16)
			{
				// Reached when none of the tested bits is set, so itemType 0 returns 1741; bit 16
				// on its own returns 64128.
				result = 1741;
			}
			else
			{
				result = 64128;
			}
			return result;
		}

		[SecuritySafeCritical]
		internal unsafe static ScriptDocumentFolder GetScriptFolder(tn* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			// Get and Read on the tn slot behave identically.
			return (ScriptDocumentFolder)handle.Target;
		}

		[SecuritySafeCritical]
		internal unsafe static ScriptDocumentFolder ReadScriptFolder(tn* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			return (ScriptDocumentFolder)handle.Target;
		}

		[SecuritySafeCritical]
		internal unsafe static ScriptEditor GetScriptEditor(to* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			// Get and Read on the to slot behave identically.
			return (ScriptEditor)handle.Target;
		}

		[SecuritySafeCritical]
		internal unsafe static ScriptEditor ReadScriptEditor(to* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			return (ScriptEditor)handle.Target;
		}

		[SecuritySafeCritical]
		[DebuggerStepThrough]
		internal unsafe static tn* AllocScriptFolderHandle(tn* self)
		{
			// Same slot pattern, holding a ScriptDocumentFolder.
			IntPtr handlePointer = (IntPtr)GCHandle.Alloc(null);
			*(long*)self = (long)handlePointer.ToPointer();
			return self;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static void FreeScriptFolderHandle(tn* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			handle.Free();
			*(long*)self = 0L;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static tn* SetScriptFolder(tn* self, ScriptDocumentFolder target)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			handle.Target = target;
			return self;
		}

		internal unsafe static void RunScriptMethod(ScriptEditorEngine_PCT* self, NativeStringRef* methodName, NativeStringRef* scriptCode)
		{
			// Both native strings are converted with aedi before the call, and false is passed as
			// the first flag, as in RunEmptyScript.
			abyi(self, false, aedi((NativeCharBuffer*)methodName), aedi((NativeCharBuffer*)scriptCode));
		}

		internal unsafe static void RunEmptyScript(ScriptEditorEngine_PCT* self)
		{
			// Null is passed for both the method name and the script code.
			abyi(self, false, null, null);
		}

		[SecuritySafeCritical]
		[DebuggerStepThrough]
		internal unsafe static ts* AllocScriptItemHandle(ts* self)
		{
			// Same slot pattern, holding a script document item.
			IntPtr handlePointer = (IntPtr)GCHandle.Alloc(null);
			*(long*)self = (long)handlePointer.ToPointer();
			return self;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static void FreeScriptItemHandle(ts* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			handle.Free();
			*(long*)self = 0L;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static ts* SetScriptItem(ts* self, Seagull.Editors.Script.ScriptDocumentItem target)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			handle.Target = target;
			return self;
		}

		[SecuritySafeCritical]
		internal unsafe static Seagull.Editors.Script.ScriptDocumentItem GetScriptItem(ts* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			return (Seagull.Editors.Script.ScriptDocumentItem)handle.Target;
		}

		internal unsafe static void BindDataSourceEvent(FormatDoc* pFormatDoc, NativeStringRef* objectName, _GUID dataSourceGuid, NativeStringRef* eventName)
		{
			// abyv gets null as its fourth argument and 0 as its last; the other arguments pass
			// through unchanged.
			abyv(pFormatDoc, objectName, dataSourceGuid, null, eventName, 0);
		}

		internal unsafe static void RegisterSharedWindowMessage()
		{
			// RegisterWindowMessageW returns the same message ID for the same string in every
			// process of the session, or 0 on failure. The result is cached in qxu.
			qxu = RegisterWindowMessageW(rgm);
		}

		internal unsafe static void OnLocationSettingChanged(BTLocationManager* self, int settingId)
		{
			// Only setting 6 triggers ReloadPrintingFeatures; every other id is ignored.
			if (settingId == 6)
			{
				ReloadPrintingFeatures();
			}
		}

		[SecuritySafeCritical]
		internal unsafe static LocationSetup GetLocationSetup(ud* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			return (LocationSetup)handle.Target;
		}

		internal unsafe static void RegisterLocationWindowMessage()
		{
			// Same registration as RegisterSharedWindowMessage, cached in rhd.
			rhd = RegisterWindowMessageW(riy);
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static ud* SetLocationSetup(ud* self, LocationSetup target)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			// This slot has a setter and a reader but no Alloc or Free here, so its handle must
			// already exist before Set is called.
			handle.Target = target;
			return self;
		}

		internal unsafe static void ReleaseUjWindow(uj* self)
		{
			aeln((CWnd*)self);
		}

		internal unsafe static void ApplyRichTextUpdate(RichTextDotNetView* self, RichTextDotNetView.UpdateLevel level)
		{
			// Any value outside the four listed levels falls through the switch and does nothing.
			switch (level)
			{
			case RichTextDotNetView.UpdateLevel.UpdateNone:
				acck(self);
				return;
			case RichTextDotNetView.UpdateLevel.UpdateAutoSize:
				accl(self);
				return;
			case RichTextDotNetView.UpdateLevel.UpdateContent:
				accm(self);
				return;
			case RichTextDotNetView.UpdateLevel.UpdateDisplay:
				accn(self);
				return;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal unsafe static bool GetRichTextPreferredWidth(RichTextDotNetView* self, float* width)
		{
			// The view is looked up by the string read from self, so self must start with a
			// readable character buffer. The width is written even when it is not positive.
			float preferredWidth = BarTender.Managed.RichTextViewManager.GetView(new string(aedi((NativeCharBuffer*)self))).PreferredWidth;
			*width = preferredWidth;
			return preferredWidth > 0f;
		}

		internal unsafe static float GetRichTextCorrectiveZoom(RichTextDotNetView* self)
		{
			// Each rich text call looks the view up again by the string at self; nothing is cached
			// between calls.
			return BarTender.Managed.RichTextViewManager.GetView(new string(aedi((NativeCharBuffer*)self))).ViewInfo.CorrectiveZoomLevel;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal unsafe static bool HasRichTextImages(RichTextDotNetView* self)
		{
			return BarTender.Managed.RichTextViewManager.GetView(new string(aedi((NativeCharBuffer*)self))).HasImages;
		}

		internal unsafe static void ReleaseUlWindow(ul* self)
		{
			aeln((CWnd*)self);
		}

		internal unsafe static BTDataNavigator* CreateDataNavigator(BTDataNavigator* self)
		{
			// A 296-byte raw block is constructed in place. On exception it is released and the
			// exception is rethrown; the slot at self is written only on success.
			BTWinFormsDataNavigator* memory = (BTWinFormsDataNavigator*)@new(296UL);
			BTWinFormsDataNavigator* navigator;
			try
			{
				if (memory != null)
				{
					// acdp builds the navigator in the raw block.
					navigator = acdp(memory);
				}
				else
				{
					navigator = null;
				}
			}
			catch
			{
				if (memory != null)
				{
					___CxxCallUnwindDelDtor(&FreeRaw, memory);
				}
				throw;
			}
			*(BTWinFormsDataNavigator**)self = navigator;
			return self;
		}

		internal static int GetDataNavigationStripWidth()
		{
			return BarTender.Managed.DataNavigationStrip.RequiredWidth;
		}

		[SecuritySafeCritical]
		[DebuggerStepThrough]
		internal unsafe static un* AllocNavigatorHandle(un* self)
		{
			// Same Alloc and Free pair for the un slot.
			IntPtr handlePointer = (IntPtr)GCHandle.Alloc(null);
			*(long*)self = (long)handlePointer.ToPointer();
			return self;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static void FreeNavigatorHandle(un* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			handle.Free();
			*(long*)self = 0L;
		}

		[SecuritySafeCritical]
		[DebuggerStepThrough]
		internal unsafe static uo* AllocWinFormsNavigatorHandle(uo* self)
		{
			// Same slot pattern, holding a WinForms navigator delegate proxy.
			IntPtr handlePointer = (IntPtr)GCHandle.Alloc(null);
			*(long*)self = (long)handlePointer.ToPointer();
			return self;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static void FreeWinFormsNavigatorHandle(uo* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			handle.Free();
			*(long*)self = 0L;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static uo* SetWinFormsNavigatorProxy(uo* self, BTWinFormsDataNavigator.delegate_proxy_type target)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			handle.Target = target;
			return self;
		}

		[SecuritySafeCritical]
		internal unsafe static BTWinFormsDataNavigator.delegate_proxy_type GetWinFormsNavigatorProxy(uo* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			return (BTWinFormsDataNavigator.delegate_proxy_type)handle.Target;
		}

		[SecuritySafeCritical]
		internal unsafe static BTWinFormsDataNavigator.delegate_proxy_type ReadWinFormsNavigatorProxy(uo* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			// Reads the slot exactly as GetWinFormsNavigatorProxy does.
			return (BTWinFormsDataNavigator.delegate_proxy_type)handle.Target;
		}

		internal unsafe static CRuntimeClass* GetDataNavigatorRuntimeClass()
		{
			return afvd();
		}

		internal static void ResetGuidToNull()
		{
			// Overwrites rxe with GUID_NULL.
			rxe = GUID_NULL;
		}

		[SecuritySafeCritical]
		[DebuggerStepThrough]
		internal unsafe static up* AllocLayerPropertiesHandle(up* self)
		{
			// Same slot pattern, holding a LayerPropertiesForm.
			IntPtr handlePointer = (IntPtr)GCHandle.Alloc(null);
			*(long*)self = (long)handlePointer.ToPointer();
			return self;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static void FreeLayerPropertiesHandle(up* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			handle.Free();
			*(long*)self = 0L;
		}

		[SecurityCritical]
		[DebuggerStepThrough]
		internal unsafe static up* SetLayerPropertiesForm(up* self, LayerPropertiesForm target)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			handle.Target = target;
			return self;
		}

		[SecuritySafeCritical]
		internal unsafe static LayerPropertiesForm GetLayerPropertiesForm(up* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			return (LayerPropertiesForm)handle.Target;
		}

		[SecuritySafeCritical]
		internal unsafe static LayerPropertiesForm ReadLayerPropertiesForm(up* self)
		{
			IntPtr handlePointer = new IntPtr(*(long*)self);
			GCHandle handle = (GCHandle)handlePointer;
			// Reads the slot exactly as GetLayerPropertiesForm does.
			return (LayerPropertiesForm)handle.Target;
		}

		internal unsafe static void RegisterSkhWindowMessage()
		{
			// Cached in sdz, following the same pattern as the other window message registrations.
			sdz = RegisterWindowMessageW(skh);
		}
	}
