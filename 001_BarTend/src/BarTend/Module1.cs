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
		/// Every slot reader below treats the first 8 bytes at b as a GCHandle stored as a 64-bit
		/// integer. The slot must have been filled by the matching Alloc method and not yet freed.
		/// A zeroed slot makes the GCHandle conversion throw InvalidOperationException.
		/// </summary>
		[SecuritySafeCritical]
		internal unsafe static DataSourceDataTypePage.delegate_proxy_type ReadDataSourceProxy(DataSourceHandleSlot* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			// A target of another type throws InvalidCastException here. An unset target comes
			// back as null.
			return (DataSourceDataTypePage.delegate_proxy_type)gchandle.Target;
		}

		internal unsafe static DataTypePropertiesPage ReadDataTypePropertiesPage(su* b)
		{
			return abiz(b);
		}

		internal unsafe static void SetFillOptionsParentControl(BtFillOptionsPageManaged* b, HWND__* parentControl)
		{
			IntPtr value = new IntPtr((void*)parentControl);
			// A new wrapper is created on every call. The form keeps only the wrapper, not
			// ownership of the native window.
			GetFillOptionsFormTarget((sw*)b).ParentControl = new WindowWrapper(value);
		}

		internal unsafe static void SetFillOptionsNoColorText(BtFillOptionsPageManaged* b, NativeStringRef* text)
		{
			// The native buffer is copied into a managed string, so the form does not depend on
			// the buffer after this returns.
			GetFillOptionsFormTarget((sw*)b).NoColorText = new string(aedi((NativeCharBuffer*)text));
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal unsafe static bool ShowFillOptionsDialog(BtFillOptionsPageManaged* b, HWND__* parent)
		{
			IntPtr value = new IntPtr((void*)parent);
			// The native HWND is wrapped so WinForms can use it as the dialog owner. Only
			// DialogResult.OK counts as true; Cancel or closing the window gives false.
			return GetFillOptionsFormTarget((sw*)b).ShowDialog(new WindowWrapper(value)) == DialogResult.OK;
		}

		internal unsafe static void SetShowColorDropDownCallback(BtFillOptionsPageManaged* b, DelegateShowColorDropDown callback)
		{
			GetFillOptionsFormTarget((sw*)b).ShowColorDropDownCallback = callback;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal unsafe static bool IsFillModeDefault(BtFillOptionsPageManaged* b)
		{
			return GetFillOptionsFormTarget((sw*)b).Mode == FillOptionsForm.FillMode.Line;
		}

		[SecuritySafeCritical]
		[DebuggerStepThrough]
		internal unsafe static sw* AllocFillOptionsFormHandle(sw* b)
		{
			// This allocates a normal (not pinned) handle with no target, so the slot is valid
			// before any object exists. A later Set call fills it. While the handle lives, it
			// keeps its target reachable for the garbage collector.
			IntPtr value = (IntPtr)GCHandle.Alloc(null);
			*(long*)b = (long)value.ToPointer();
			return b;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static void FreeFillOptionsFormHandle(sw* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			// Free must run exactly once per Alloc. A second call on the same handle throws, which
			// is why the slot is zeroed right after.
			gchandle.Free();
			*(long*)b = 0L;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static sw* SetFillOptionsFormTarget(sw* b, FillOptionsForm t)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			// Replacing the target keeps the same handle value, so native copies of the slot stay
			// valid.
			gchandle.Target = t;
			return b;
		}

		[SecuritySafeCritical]
		internal unsafe static FillOptionsForm GetFillOptionsFormTarget(sw* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			return (FillOptionsForm)gchandle.Target;
		}

		internal unsafe static AFX_MSGMAP* GetModifyRfidMessageMap(ModifyRFIDPage* b)
		{
			return abki();
		}

		internal unsafe static void DetachCWndSx(sx* b)
		{
			aeln((CWnd*)b);
		}

		[SecuritySafeCritical]
		[DebuggerStepThrough]
		internal unsafe static sy* AllocRfidEncoderHandle(sy* b)
		{
			IntPtr value = (IntPtr)GCHandle.Alloc(null);
			*(long*)b = (long)value.ToPointer();
			return b;
		}

		[SecurityCritical]
		[DebuggerStepThrough]
		internal unsafe static void FreeRfidEncoderHandle(sy* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			gchandle.Free();
			*(long*)b = 0L;
		}

		[SecurityCritical]
		[DebuggerStepThrough]
		internal unsafe static sy* SetRfidEncoderProperties(sy* b, RFIDEncoderProperties t)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			gchandle.Target = t;
			return b;
		}

		[SecuritySafeCritical]
		internal unsafe static RFIDEncoderProperties GetRfidEncoderProperties(sy* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			return (RFIDEncoderProperties)gchandle.Target;
		}

		[SecuritySafeCritical]
		internal unsafe static RFIDEncoderProperties ReadRfidEncoderProperties(sy* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			return (RFIDEncoderProperties)gchandle.Target;
		}

		[SecuritySafeCritical]
		[DebuggerStepThrough]
		internal unsafe static nb* AllocListBoxProxyHandle(nb* b)
		{
			IntPtr value = (IntPtr)GCHandle.Alloc(null);
			*(long*)b = (long)value.ToPointer();
			return b;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static void FreeListBoxProxyHandle(nb* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			gchandle.Free();
			*(long*)b = 0L;
		}

		[SecurityCritical]
		[DebuggerStepThrough]
		internal unsafe static nb* SetListBoxProxy(nb* b, ListBoxPage.delegate_proxy_type t)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			gchandle.Target = t;
			return b;
		}

		[SecuritySafeCritical]
		internal unsafe static ListBoxPage.delegate_proxy_type GetListBoxProxy(nb* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			return (ListBoxPage.delegate_proxy_type)gchandle.Target;
		}

		[SecuritySafeCritical]
		internal unsafe static ListBoxPage.delegate_proxy_type ReadListBoxProxy(nb* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			return (ListBoxPage.delegate_proxy_type)gchandle.Target;
		}

		internal unsafe static AFX_MSGMAP* GetScalePageMessageMap(ScalePage* b)
		{
			return abmx();
		}

		internal unsafe static void DetachScaleWindow(ta* b)
		{
			aeln((CWnd*)b);
		}

		internal unsafe static void HandleScaleVisibilityChange(ScalePage* b, int bShow, uint nStatus)
		{
			abnj(b);
			abnd(b);
		}

		[DebuggerStepThrough]
		[SecuritySafeCritical]
		internal unsafe static tb* AllocScaleSettingsHandle(tb* b)
		{
			IntPtr value = (IntPtr)GCHandle.Alloc(null);
			*(long*)b = (long)value.ToPointer();
			return b;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static void FreeScaleSettingsHandle(tb* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			gchandle.Free();
			*(long*)b = 0L;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static tb* SetScaleSettings(tb* b, ScaleSettings t)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			gchandle.Target = t;
			return b;
		}

		[SecuritySafeCritical]
		internal unsafe static ScaleSettings GetScaleSettings(tb* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			return (ScaleSettings)gchandle.Target;
		}

		[DebuggerStepThrough]
		[SecuritySafeCritical]
		internal unsafe static tc* AllocScalesDepotHandle(tc* b)
		{
			IntPtr value = (IntPtr)GCHandle.Alloc(null);
			*(long*)b = (long)value.ToPointer();
			return b;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static void FreeScalesDepotHandle(tc* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			gchandle.Free();
			*(long*)b = 0L;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static tc* SetScalesDepot(tc* b, ScalesDepot t)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			gchandle.Target = t;
			return b;
		}

		[SecuritySafeCritical]
		internal unsafe static ScalesDepot GetScalesDepot(tc* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			return (ScalesDepot)gchandle.Target;
		}

		[SecuritySafeCritical]
		internal unsafe static ScalesDepot ReadScalesDepot(tc* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			return (ScalesDepot)gchandle.Target;
		}

		[DebuggerStepThrough]
		[SecuritySafeCritical]
		internal unsafe static td* AllocScaleModelsDepotHandle(td* b)
		{
			IntPtr value = (IntPtr)GCHandle.Alloc(null);
			*(long*)b = (long)value.ToPointer();
			return b;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static void FreeScaleModelsDepotHandle(td* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			gchandle.Free();
			*(long*)b = 0L;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static td* SetScaleModelsDepot(td* b, ScaleModelsDepot t)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			gchandle.Target = t;
			return b;
		}

		[SecuritySafeCritical]
		internal unsafe static ScaleModelsDepot GetScaleModelsDepot(td* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			return (ScaleModelsDepot)gchandle.Target;
		}

		[SecuritySafeCritical]
		internal unsafe static ScaleModelsDepot ReadScaleModelsDepot(td* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			return (ScaleModelsDepot)gchandle.Target;
		}

		internal unsafe static ScaleControl GetScaleControl(ta* b)
		{
			return abow(b);
		}

		internal unsafe static BtImageBox GetImageBox(tf* b)
		{
			return abpq(b);
		}

		internal unsafe static int CreateImageBox(tf* b, uint dwStyle, tagRECT* rect, CWnd* pParentWnd, int nID)
		{
			return abpn(b, typeof(BtImageBox), dwStyle, rect, pParentWnd, nID);
		}

		internal unsafe static void DetachImageBoxWindow(tf* b)
		{
			aeln((CWnd*)b);
		}

		internal unsafe static BtFillOptionsForm* CreateFillOptionsForm(BtFillOptionsForm* b)
		{
			// This is raw native storage of 312 bytes; the constructor runs separately below. If
			// allocation returns null, null is stored and no constructor runs.
			BtFillOptionsPageManaged* value = (BtFillOptionsPageManaged*)@new(312UL);
			BtFillOptionsPageManaged* value2;
			try
			{
				if (value != null)
				{
					value2 = abjc(value);
				}
				else
				{
					value2 = null;
				}
			}
			catch
			{
				// If the constructor throws, the raw block is released before rethrowing, so a
				// failed construction never leaks and never leaves a half-built object in the
				// slot.
				if (value != null)
				{
					delete((void*)value);
				}
				// The slot at b is written only after construction succeeds, so on failure it
				// keeps its previous contents.
				throw;
			}
			*(BtFillOptionsPageManaged**)b = value2;
			return b;
		}

		internal unsafe static void DestroyFillOptionsForm(BtFillOptionsForm* b)
		{
			// A null pointer is allowed, so destroying after a failed or null creation does
			// nothing. The destructor runs before the memory is released.
			BtFillOptionsPageManaged* value = *(BtFillOptionsPageManaged**)b;
			if (value != null)
			{
				abjd(value);
				delete((void*)value);
			}
		}

		internal unsafe static void InitializeFillOptions(BtFillOptionsForm* b, FillStyleData* fillStyleData)
		{
			// The fill data is applied before the color drop-down callback is attached.
			abji(*(BtFillOptionsPageManaged**)b, fillStyleData);
			Delegate d;
			IntPtr function = new IntPtr((void*)pbo);
			// The managed delegate wraps the native function pbo. Every call from the form jumps
			// straight into native code.
			d = Marshal.GetDelegateForFunctionPointer(function, typeof(DelegateShowColorDropDown));
			SetShowColorDropDownCallback(*(BtFillOptionsPageManaged**)b, (DelegateShowColorDropDown)d);
		}

		internal unsafe static void SetFillOptionsParent(BtFillOptionsForm* b, HWND__* parentControl)
		{
			SetFillOptionsParentControl(*(BtFillOptionsPageManaged**)b, parentControl);
		}

		internal unsafe static void SetFillOptionsText(BtFillOptionsForm* b, NativeStringRef* text)
		{
			SetFillOptionsNoColorText(*(BtFillOptionsPageManaged**)b, text);
		}

		internal unsafe static FillStyleData* GetFillStyleData(BtFillOptionsForm* b)
		{
			return abjj(*(BtFillOptionsPageManaged**)b);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal unsafe static bool ShowFillOptionsForm(BtFillOptionsForm* b, HWND__* parent)
		{
			return ShowFillOptionsDialog(*(BtFillOptionsPageManaged**)b, parent);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal unsafe static bool IsFillOptionsDefaultMode(BtFillOptionsForm* b)
		{
			return IsFillModeDefault(*(BtFillOptionsPageManaged**)b);
		}

		internal unsafe static CObject* CreateColorPickerButton()
		{
			ColorPickerButton* value = (ColorPickerButton*)@new(616UL);
			ColorPickerButton* result;
			try
			{
				if (value != null)
				{
					result = abqf(value, false);
				}
				else
				{
					result = null;
				}
			}
			catch
			{
				if (value != null)
				{
					// Same rule as the fill-options form: if construction fails, the 616-byte raw
					// block is released through the unwind helper and the exception continues.
					___CxxCallUnwindDelDtor(&FreeRaw, (void*)value);
				}
				throw;
			}
			return (CObject*)result;
		}

		internal unsafe static CRuntimeClass* GetColorPickerRuntimeClass()
		{
			return ahdt();
		}

		internal unsafe static AFX_MSGMAP* GetColorPickerMessageMap(ColorPickerButton* b)
		{
			return abqe();
		}

		internal unsafe static int OnColorPickerCreate(ColorPickerButton* b, tagCREATESTRUCTW* lpCreateStruct)
		{
			// Returning -1 from the create handler follows the Windows WM_CREATE convention and
			// stops the window from being created. Setup runs only after the base create succeeds.
			if (afnk((CWnd*)b) == -1)
			{
				return -1;
			}
			abqv(b);
			return 0;
		}

		internal unsafe static void InitializeColorPicker(ColorPickerButton* b)
		{
			// The style change is applied before the picker is set up, so setup sees the final
			// style.
			aglq((CWnd*)b, 0U, 11U, 0U);
			ahds((CWnd*)b);
			abqv(b);
		}

		internal unsafe static void DestroyColorPickerParts(ColorPickerButton* b)
		{
			ahdi((CWnd*)b);
			ahdh((CWnd*)b);
		}

		internal unsafe static void DeletePenHandle(Pen* b)
		{
			// The native GDI+ pen pointer is read from the first 8 bytes of the Pen object.
			GdipDeletePen(*(long*)b);
		}

		internal unsafe static void ReleaseTjWindow(tj* b)
		{
			aeln((CWnd*)b);
		}

		internal unsafe static void ReleaseTlWindow(tl* b)
		{
			aeln((CWnd*)b);
		}

		/// <summary>
		/// The flags are checked in a fixed order and the first match wins. For example, itemType
		/// 64|1024 gives 64123, because 64 is tested before 1024. Any of 2048, 4096 or 8192 gives
		/// 64124. With none of the tested bits set, the result is 1741.
		/// </summary>
		internal unsafe static int GetScriptErrorCode(BtScriptEditorDialog* b, Seagull.Editors.Script.ScriptDocumentItem.ScriptDocumentItemType itemType)
		{
			bool flag64 = ((int)itemType & 64) == 64;
			bool flag1024 = ((int)itemType & 1024) == 1024;
			bool flag512 = ((int)itemType & 512) == 512;
			bool flag2048 = ((int)itemType & 2048) == 2048;
			bool flag4096 = ((int)itemType & 4096) == 4096;
			bool flag8192 = ((int)itemType & 8192) == 8192;
			bool flag16 = ((int)itemType & 16) == 16;
			int result;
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
				// Bit 16 alone, with none of the earlier bits, is the only way to reach 64128.
				result = 1741;
			}
			else
			{
				result = 64128;
			}
			return result;
		}

		[SecuritySafeCritical]
		internal unsafe static ScriptDocumentFolder GetScriptFolder(tn* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			return (ScriptDocumentFolder)gchandle.Target;
		}

		[SecuritySafeCritical]
		internal unsafe static ScriptDocumentFolder ReadScriptFolder(tn* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			return (ScriptDocumentFolder)gchandle.Target;
		}

		[SecuritySafeCritical]
		internal unsafe static ScriptEditor GetScriptEditor(to* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			return (ScriptEditor)gchandle.Target;
		}

		[SecuritySafeCritical]
		internal unsafe static ScriptEditor ReadScriptEditor(to* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			return (ScriptEditor)gchandle.Target;
		}

		[SecuritySafeCritical]
		[DebuggerStepThrough]
		internal unsafe static tn* AllocScriptFolderHandle(tn* b)
		{
			IntPtr value = (IntPtr)GCHandle.Alloc(null);
			*(long*)b = (long)value.ToPointer();
			return b;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static void FreeScriptFolderHandle(tn* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			gchandle.Free();
			*(long*)b = 0L;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static tn* SetScriptFolder(tn* b, ScriptDocumentFolder t)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			gchandle.Target = t;
			return b;
		}

		internal unsafe static void RunScriptMethod(ScriptEditorEngine_PCT* b, NativeStringRef* methodName, NativeStringRef* scriptCode)
		{
			// Both native strings are passed as character pointers without copying. They must stay
			// valid for the length of the call.
			abyi(b, false, aedi((NativeCharBuffer*)methodName), aedi((NativeCharBuffer*)scriptCode));
		}

		internal unsafe static void RunEmptyScript(ScriptEditorEngine_PCT* b)
		{
			// Null method name and null code run the engine with nothing to execute.
			abyi(b, false, null, null);
		}

		[SecuritySafeCritical]
		[DebuggerStepThrough]
		internal unsafe static ts* AllocScriptItemHandle(ts* b)
		{
			IntPtr value = (IntPtr)GCHandle.Alloc(null);
			*(long*)b = (long)value.ToPointer();
			return b;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static void FreeScriptItemHandle(ts* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			gchandle.Free();
			*(long*)b = 0L;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static ts* SetScriptItem(ts* b, Seagull.Editors.Script.ScriptDocumentItem t)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			gchandle.Target = t;
			return b;
		}

		[SecuritySafeCritical]
		internal unsafe static Seagull.Editors.Script.ScriptDocumentItem GetScriptItem(ts* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			return (Seagull.Editors.Script.ScriptDocumentItem)gchandle.Target;
		}

		internal unsafe static void BindDataSourceEvent(FormatDoc* pFormatDoc, NativeStringRef* objectName, _GUID dataSourceGuid, NativeStringRef* eventName)
		{
			// The null argument and the trailing 0 are fixed for every binding made through this
			// method.
			abyv(pFormatDoc, objectName, dataSourceGuid, null, eventName, 0);
		}

		internal unsafe static void RegisterSharedWindowMessage()
		{
			// RegisterWindowMessageW returns the same id for the same string in every process of
			// the session. It returns 0 if registration fails.
			qxu = RegisterWindowMessageW(rgm);
		}

		internal unsafe static void OnLocationSettingChanged(BTLocationManager* b, int settingId)
		{
			// Only setting 6 triggers a reload of the printing features; every other id is
			// ignored.
			if (settingId == 6)
			{
				ReloadPrintingFeatures();
			}
		}

		[SecuritySafeCritical]
		internal unsafe static LocationSetup GetLocationSetup(ud* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			return (LocationSetup)gchandle.Target;
		}

		internal unsafe static void RegisterLocationWindowMessage()
		{
			rhd = RegisterWindowMessageW(riy);
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static ud* SetLocationSetup(ud* b, LocationSetup t)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			gchandle.Target = t;
			return b;
		}

		internal unsafe static void ReleaseUjWindow(uj* b)
		{
			aeln((CWnd*)b);
		}

		internal unsafe static void ApplyRichTextUpdate(RichTextDotNetView* b, RichTextDotNetView.UpdateLevel d)
		{
			// Values outside these four cases fall through and do nothing.
			switch (d)
			{
			case RichTextDotNetView.UpdateLevel.UpdateNone:
				acck(b);
				return;
			case RichTextDotNetView.UpdateLevel.UpdateAutoSize:
				accl(b);
				return;
			case RichTextDotNetView.UpdateLevel.UpdateContent:
				accm(b);
				return;
			case RichTextDotNetView.UpdateLevel.UpdateDisplay:
				accn(b);
				return;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal unsafe static bool GetRichTextPreferredWidth(RichTextDotNetView* b, float* width)
		{
			// The view is looked up by the string read from b, so b must start with a readable
			// character buffer. The width is written even when it is not positive.
			float preferredWidth = BarTender.Managed.RichTextViewManager.GetView(new string(aedi((NativeCharBuffer*)b))).PreferredWidth;
			*width = preferredWidth;
			// Returning false tells the caller that 0 or a negative width is not usable, even
			// though *width was still set.
			return preferredWidth > 0f;
		}

		internal unsafe static float GetRichTextCorrectiveZoom(RichTextDotNetView* b)
		{
			// Each call repeats the lookup; nothing is cached between calls.
			return BarTender.Managed.RichTextViewManager.GetView(new string(aedi((NativeCharBuffer*)b))).ViewInfo.CorrectiveZoomLevel;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal unsafe static bool HasRichTextImages(RichTextDotNetView* b)
		{
			return BarTender.Managed.RichTextViewManager.GetView(new string(aedi((NativeCharBuffer*)b))).HasImages;
		}

		internal unsafe static void ReleaseUlWindow(ul* b)
		{
			aeln((CWnd*)b);
		}

		internal unsafe static BTDataNavigator* CreateDataNavigator(BTDataNavigator* b)
		{
			// A 296-byte raw block is constructed in place. On exception it is released and the
			// exception is rethrown; the slot at b is written only on success.
			BTWinFormsDataNavigator* value = (BTWinFormsDataNavigator*)@new(296UL);
			BTWinFormsDataNavigator* value2;
			try
			{
				if (value != null)
				{
					value2 = acdp(value);
				}
				else
				{
					value2 = null;
				}
			}
			catch
			{
				if (value != null)
				{
					___CxxCallUnwindDelDtor(&FreeRaw, (void*)value);
				}
				throw;
			}
			*(BTWinFormsDataNavigator**)b = value2;
			return b;
		}

		internal static int GetDataNavigationStripWidth()
		{
			// The width comes straight from the strip's static value, so it does not depend on any
			// navigator instance.
			return BarTender.Managed.DataNavigationStrip.RequiredWidth;
		}

		[SecuritySafeCritical]
		[DebuggerStepThrough]
		internal unsafe static un* AllocNavigatorHandle(un* b)
		{
			IntPtr value = (IntPtr)GCHandle.Alloc(null);
			*(long*)b = (long)value.ToPointer();
			return b;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static void FreeNavigatorHandle(un* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			gchandle.Free();
			*(long*)b = 0L;
		}

		[SecuritySafeCritical]
		[DebuggerStepThrough]
		internal unsafe static uo* AllocWinFormsNavigatorHandle(uo* b)
		{
			IntPtr value = (IntPtr)GCHandle.Alloc(null);
			*(long*)b = (long)value.ToPointer();
			return b;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static void FreeWinFormsNavigatorHandle(uo* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			gchandle.Free();
			*(long*)b = 0L;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static uo* SetWinFormsNavigatorProxy(uo* b, BTWinFormsDataNavigator.delegate_proxy_type t)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			gchandle.Target = t;
			return b;
		}

		[SecuritySafeCritical]
		internal unsafe static BTWinFormsDataNavigator.delegate_proxy_type GetWinFormsNavigatorProxy(uo* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			return (BTWinFormsDataNavigator.delegate_proxy_type)gchandle.Target;
		}

		[SecuritySafeCritical]
		internal unsafe static BTWinFormsDataNavigator.delegate_proxy_type ReadWinFormsNavigatorProxy(uo* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			return (BTWinFormsDataNavigator.delegate_proxy_type)gchandle.Target;
		}

		internal unsafe static CRuntimeClass* GetDataNavigatorRuntimeClass()
		{
			return afvd();
		}

		internal static void ResetGuidToNull()
		{
			// GUID_NULL serves as the "no value" marker for rxe.
			rxe = GUID_NULL;
		}

		[SecuritySafeCritical]
		[DebuggerStepThrough]
		internal unsafe static up* AllocLayerPropertiesHandle(up* b)
		{
			IntPtr value = (IntPtr)GCHandle.Alloc(null);
			*(long*)b = (long)value.ToPointer();
			return b;
		}

		[DebuggerStepThrough]
		[SecurityCritical]
		internal unsafe static void FreeLayerPropertiesHandle(up* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			gchandle.Free();
			*(long*)b = 0L;
		}

		[SecurityCritical]
		[DebuggerStepThrough]
		internal unsafe static up* SetLayerPropertiesForm(up* b, LayerPropertiesForm t)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			gchandle.Target = t;
			return b;
		}

		[SecuritySafeCritical]
		internal unsafe static LayerPropertiesForm GetLayerPropertiesForm(up* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			return (LayerPropertiesForm)gchandle.Target;
		}

		[SecuritySafeCritical]
		internal unsafe static LayerPropertiesForm ReadLayerPropertiesForm(up* b)
		{
			IntPtr value = new IntPtr(*(long*)b);
			GCHandle gchandle = (GCHandle)value;
			return (LayerPropertiesForm)gchandle.Target;
		}

		internal unsafe static void RegisterSkhWindowMessage()
		{
			sdz = RegisterWindowMessageW(skh);
		}
	}
