/*
 * Links native MFC-style pages, controls and print code to managed objects, and converts data
 * between the two sides. Most members share one handle protocol: a native struct keeps a 64-bit
 * GCHandle value in its first eight bytes. An Alloc function creates the handle and writes that
 * value, Set functions replace the handle's target, Get functions read the target and cast it, and
 * a Free function releases the handle and zeroes the slot, so every slot must go through Alloc,
 * then Set or Get, then Free. Other members construct native objects in raw memory and free the
 * block if the constructor throws, copy field values between native blocks and managed settings
 * objects, and forward page and window calls to shared helpers. The rest convert date, number and
 * format strings using the current culture or a given one.
 */
using Microsoft.VisualC.MFC;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Seagull.Data;
using Seagull.Framework.Utility;
using Seagull.Editors.Metadata;
using Seagull.Forms.Controls;
using Seagull.Data.Core;
using Seagull.Data.Formatting;


internal partial class Module1
{
	/// <summary>
	/// Reads the handle value held in the struct's first eight bytes and points that handle at
	/// managedObject, replacing any earlier target. The struct pointer is returned unchanged so
	/// calls can be chained. The slot must hold a live handle from an Alloc call: converting a
	/// zeroed slot to a GCHandle throws InvalidOperationException.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe GCHandleSlot* SetGCHandleTarget(GCHandleSlot* structPtr, object managedObject)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		// GCHandle is a struct, but assigning Target through this local copy still changes what
		// the native slot refers to, because the copy and the slot name the same runtime handle
		// entry.
		instanceHandle.Target = managedObject;
		return structPtr;
	}

	/// <summary>
	/// Returns the target as a plain object without a cast, so callers get null while no target has
	/// been set.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe object GetGCHandleTarget(GCHandleSlot* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		return instanceHandle.Target;
	}

	/// <summary>
	/// Copies the native null-terminated UTF-16 name into a string and passes it to the
	/// PrinterUtility check. The result is marshalled as a one-byte bool for native callers.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsWasatchPrinter(char* printerName)
	{
		return PrinterUtility.IsNativeWasatchPrinter(new string(printerName));
	}

	/// <summary>
	/// Returns PrinterUtility's batch size for the named printer and page size. Width and height
	/// are passed through unchanged, in whatever units the caller uses.
	/// </summary>
	internal static unsafe int GetWasatchBatchSize(char* printerName, int pageWidth, int pageHeight)
	{
		return PrinterUtility.GetNativeWasatchPrinterOptimizedBatchSize(new string(printerName), pageWidth, pageHeight);
	}

	/// <summary>
	/// Copies both native strings and forwards every argument to PrinterUtility. Success or failure
	/// is whatever that call reports.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SubmitWasatchPrintJob(char* printerPort, char* pdfFileName, int numberOfCopies, int pageNumber, int pageWidth, int pageHeight)
	{
		return PrinterUtility.SubmitNativeWasatchPrintJob(new string(printerPort), new string(pdfFileName), numberOfCopies, pageNumber, pageWidth, pageHeight);
	}

	/// <summary>
	/// Frees the handle, then zeroes the slot so it no longer holds a freed handle value. A second
	/// call on the same slot throws when zero is converted to a GCHandle, so the handle is not
	/// freed twice.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void FreeGCHandle(DataSourceHandle* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		instanceHandle.Free();
		*(long*)structPtr = 0;
	}

	/// <summary>
	/// Casts the target to the data-source proxy delegate type. A null target comes back as null,
	/// and a target of any other type throws InvalidCastException. GetDataSourceProxy below reads
	/// the handle the same way.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe NativePDFPrinterClrSupport.NativePDFPrinterFileLocationDataSource.delegate_proxy_type GetDataSourceDelegate(DataSourceHandle* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		return (NativePDFPrinterClrSupport.NativePDFPrinterFileLocationDataSource.delegate_proxy_type)instanceHandle.Target;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe NativePDFPrinterClrSupport.NativePDFPrinterFileLocationDataSource.delegate_proxy_type GetDataSourceProxy(DataSourceHandle* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		return (NativePDFPrinterClrSupport.NativePDFPrinterFileLocationDataSource.delegate_proxy_type)instanceHandle.Target;
	}

	/// <summary>
	/// Creates a normal, non-pinning handle with no target and stores its 64-bit value in the slot;
	/// SetDataSourceDelegate supplies the delegate later. Any earlier value in the slot is
	/// overwritten without being freed.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecuritySafeCritical]
	internal static unsafe DataSourceHandle* AllocGCHandle(DataSourceHandle* structPtr)
	{
		var resource = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*(long*)structPtr = resource.ToInt64();
		return structPtr;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe DataSourceHandle* SetDataSourceDelegate(DataSourceHandle* structPtr, NativePDFPrinterClrSupport.NativePDFPrinterFileLocationDataSource.delegate_proxy_type managedObject)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		instanceHandle.Target = managedObject;
		return structPtr;
	}

	/// <summary>
	/// Allocates a 64-byte raw block and constructs the column manager in it. If the constructor
	/// throws, constructed stays false, and the finally block passes the block to
	/// ___CxxCallUnwindDelDtor with FreeRaw before the exception continues. If the allocation
	/// returns null, the method returns null and constructs nothing.
	/// </summary>
	internal static unsafe CObject* CreateColumnManager()
	{
		ColumnManager* memory = (ColumnManager*)@new(64ul);
		bool constructed = false;
		ColumnManager* result;
		try
		{
			result = memory != null ? ConstructColumnManager(memory) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(&FreeRaw, memory);
			}
		}
		return (CObject*)result;
	}

	internal static unsafe CRuntimeClass* GetColumnManagerRuntimeClass()
	{
		return ColumnManagerRuntimeClass();
	}

	/// <summary>
	/// Passes a delta of -1 to MoveColumn, while MoveColumnRight passes +1. The bool from
	/// MoveColumn is returned as is.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool MoveColumnLeft(ColumnManager* @this, ColumnInfo* column)
	{
		return MoveColumn(@this, column, -1);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool MoveColumnRight(ColumnManager* @this, ColumnInfo* column)
	{
		return MoveColumn(@this, column, 1);
	}

	/// <summary>
	/// Turns the error code from memmove_s into an MFC exception. Codes 0 and 80 return normally,
	/// 12 raises a memory exception, and every other nonzero code raises an invalid-argument
	/// exception.
	/// </summary>
	internal static unsafe void SafeMemoryMove(void* _S1, ulong _S1max, void* _S2, ulong _N)
	{
		int result = memmove_s(_S1, _S1max, _S2, _N);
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
	/// Dragging a control view is handled entirely by the object-view drag routine, which receives
	/// the same start and current points.
	/// </summary>
	internal static unsafe void DragControlView(ControlView* @this, CPoint* startPos, CPoint* currPos)
	{
		DragObjectView((ObjectView*)@this, startPos, currPos);
	}

	/// <summary>
	/// Returns false whatever the view's state.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ShouldRedrawControlView(ControlView* @this)
	{
		return false;
	}

	/// <summary>
	/// Destroys the image in place, then frees its storage only when bit 0 of flags is set. With
	/// flags 0 the object is destroyed but the caller keeps the memory. The pointer is returned in
	/// both cases.
	/// </summary>
	internal static unsafe void* DeleteSImage(SImage* @this, uint flags)
	{
		DestructSImage(@this);

		if ((flags & 1u) != 0u)
		{
			delete(@this);
		}
		return @this;
	}

	/// <summary>
	/// Reinterprets the CRect as a plain RECT without copying, which relies on the two sharing one
	/// layout. Writes through the result change the CRect itself.
	/// </summary>
	internal static unsafe tagRECT* AsNativeRect(CRect* @this)
	{
		return (tagRECT*)@this;
	}

	internal static unsafe AFX_MSGMAP* GetCornersPageMessageMap(CornersPage* @this)
	{
		return CornersPageMessageMap();
	}

	/// <summary>
	/// Copies the four corner values into the managed object. The corner type is converted by its
	/// numeric value, so the native and managed enums must keep the same numbers.
	/// </summary>
	internal static unsafe void CopyToManagedCornerInfo(CornerInfo* src, BarTender.Managed.CornerOptions.CornerInfo dest)
	{
		dest.CornerType = (BarTender.Managed.CornerOptions.CornerType)CornerInfo_get_CornerType(src);
		dest.WidthEqualsHeight = CornerInfo_get_WidthEqualsHeight(src);
		dest.Width = CornerInfo_get_Width(src);
		dest.Height = CornerInfo_get_Height(src);
	}

	/// <summary>
	/// Resets the page by running the corner-type click handler and discarding its result.
	/// </summary>
	internal static unsafe void ResetCorners(CornersPage* @this)
	{
		OnCornerTypeClicked(@this);
	}

	/// <summary>
	/// Ignores wParam and lParam, and turns the handler's bool into 1 or 0 as the message result.
	/// </summary>
	internal static unsafe long ProcessCornersCommand(CornersPage* @this, ulong wParam, long lParam)
	{
		return OnCornerTypeClicked(@this) ? 1L : 0L;
	}

	internal static unsafe void DestroyManagedWindow(Microsoft.VisualC.MFC.ColumnPageWindow* @this)
	{
		CWndDestroyWindow((CWnd*)@this);
	}

	internal static unsafe void DoDataExchangeColumn(DataEntryColumnPage* @this, CDataExchange* pDX)
	{
	}

	/// <summary>
	/// Runs the page's own setup before the base property-page initialisation, and returns the
	/// base's result unchanged.
	/// </summary>
	internal static unsafe int InitColumnPageDialog(DataEntryColumnPage* @this)
	{
		SetupColumnPage(@this);
		return PropertyPageOnInitDialog((SPropertyPage*)@this);
	}

	/// <summary>
	/// Frees the record-picker handle and zeroes its slot, following the same release rule as the
	/// other Free functions.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void FreeRecordPickerHandle(RecordPickerHandle* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		instanceHandle.Free();
		*(long*)structPtr = 0;
	}

	/// <summary>
	/// Makes the handle point at the column-info object. The slot must already hold a live handle.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe RecordPickerHandle* SetRecordPickerColumnInfo(RecordPickerHandle* structPtr, Seagull.Forms.Controls.RecordPickerColumnInfo managedObject)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		instanceHandle.Target = managedObject;
		return structPtr;
	}

	/// <summary>
	/// Casts the target to RecordPickerColumnInfo. A null target yields null, and a target of any
	/// other type throws.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe Seagull.Forms.Controls.RecordPickerColumnInfo ReadRecordPickerColumnInfo(RecordPickerHandle* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		return (Seagull.Forms.Controls.RecordPickerColumnInfo)instanceHandle.Target;
	}

	/// <summary>
	/// Creates an empty handle for the data-entry page delegate. SetDataEntryDelegate fills it in,
	/// and FreeDataEntryHandle must release it.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecuritySafeCritical]
	internal static unsafe DataEntryHandle* AllocDataEntryHandle(DataEntryHandle* structPtr)
	{
		var resource = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*(long*)structPtr = resource.ToInt64();
		return structPtr;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void FreeDataEntryHandle(DataEntryHandle* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		instanceHandle.Free();
		*(long*)structPtr = 0;
	}

	/// <summary>
	/// Replaces the handle's target with the data-entry page's proxy delegate.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe DataEntryHandle* SetDataEntryDelegate(DataEntryHandle* structPtr, DataEntryColumnPage.delegate_proxy_type managedObject)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		instanceHandle.Target = managedObject;
		return structPtr;
	}

	/// <summary>
	/// Casts the target to the page's proxy delegate type. GetDataEntryProxy below does the same.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe DataEntryColumnPage.delegate_proxy_type GetDataEntryDelegate(DataEntryHandle* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		return (DataEntryColumnPage.delegate_proxy_type)instanceHandle.Target;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe DataEntryColumnPage.delegate_proxy_type GetDataEntryProxy(DataEntryHandle* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		return (DataEntryColumnPage.delegate_proxy_type)instanceHandle.Target;
	}

	/// <summary>
	/// Returns the managed column properties page that belongs to this native window.
	/// </summary>
	internal static unsafe BarTender.Managed.ColumnPropertiesPage GetColumnPropertiesPage(Microsoft.VisualC.MFC.ColumnPageWindow* @this)
	{
		return ColumnPropertiesPageOf(@this);
	}

	/// <summary>
	/// Forwards to the four-argument overload with 0 in the parent-window position, so pParentWnd
	/// is not passed on.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ShowDataEntryForms(DataEntryEngine* @this, FormatDoc* pFormatDoc, CWnd* pParentWnd, bool* showedForms)
	{
		return ShowDataEntryForms(@this, pFormatDoc, 0L, showedForms);
	}

	/// <summary>
	/// Stores the raw pointer in a static field shared by every caller. A later call replaces it,
	/// and no ownership is taken.
	/// </summary>
	internal static unsafe void SetCallbackObject(void* callbackObject)
	{
		storeCallbackObject = callbackObject;
	}

	/// <summary>
	/// Frees the record-set handle and zeroes the slot.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void FreeRecordSetHandle(RecordSetHandle* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		instanceHandle.Free();
		*(long*)structPtr = 0;
	}

	/// <summary>
	/// Casts the target to RecordSet. GetRecordSetTarget reads the handle the same way.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe Seagull.Data.RecordSet GetRecordSetFromHandle(RecordSetHandle* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		return (Seagull.Data.RecordSet)instanceHandle.Target;
	}

	internal static unsafe AFX_MSGMAP* GetDataEntryPageMessageMap(DataEntryPage* @this)
	{
		return DataEntryPageMessageMap();
	}

	internal static unsafe void DestroyDataEntryPageWindow(Microsoft.VisualC.MFC.DataEntryPageWindow* @this)
	{
		CWndDestroyWindow((CWnd*)@this);
	}

	internal static unsafe void DoDataEntryPageExchange(DataEntryPage* @this, CDataExchange* pDX)
	{
	}

	/// <summary>
	/// Uses the same order as the column page: the page's own setup first, then the base
	/// initialisation, whose result is returned.
	/// </summary>
	internal static unsafe int InitDataEntryPage(DataEntryPage* @this)
	{
		SetupDataEntryPage(@this);
		return PropertyPageOnInitDialog((SPropertyPage*)@this);
	}

	/// <summary>
	/// A checkbox refresh is the plain button refresh.
	/// </summary>
	internal static unsafe void RefreshCheckBox(SCheckBox* @this)
	{
		RefreshButton((CButton*)@this);
	}

	/// <summary>
	/// An integer edit refresh is the plain edit refresh.
	/// </summary>
	internal static unsafe void RefreshIntEdit(SIntEdit* @this)
	{
		RefreshEdit((SEdit*)@this);
	}

	/// <summary>
	/// Creates an empty handle for the property-page delegate, which SetPropertyPageDelegate fills
	/// in.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecuritySafeCritical]
	internal static unsafe PropertyPageHandle* AllocPropertyPageHandle(PropertyPageHandle* structPtr)
	{
		var resource = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*(long*)structPtr = resource.ToInt64();
		return structPtr;
	}

	/// <summary>
	/// Frees the property-page handle and zeroes the slot.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void FreePropertyPageHandle(PropertyPageHandle* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		instanceHandle.Free();
		*(long*)structPtr = 0;
	}

	/// <summary>
	/// Replaces the handle's target with the data-entry page's proxy delegate.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe PropertyPageHandle* SetPropertyPageDelegate(PropertyPageHandle* structPtr, DataEntryPage.delegate_proxy_type managedObject)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		instanceHandle.Target = managedObject;
		return structPtr;
	}

	/// <summary>
	/// Casts the target to the page proxy delegate type. GetPropertyPageProxy below does the same.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe DataEntryPage.delegate_proxy_type GetPropertyPageDelegate(PropertyPageHandle* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		return (DataEntryPage.delegate_proxy_type)instanceHandle.Target;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe DataEntryPage.delegate_proxy_type GetPropertyPageProxy(PropertyPageHandle* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		return (DataEntryPage.delegate_proxy_type)instanceHandle.Target;
	}

	/// <summary>
	/// Returns the managed property page that belongs to this native window.
	/// </summary>
	internal static unsafe BarTender.Managed.DataEntryPropertyPage GetDataEntryPropertyPage(Microsoft.VisualC.MFC.DataEntryPageWindow* @this)
	{
		return DataEntryPropertyPageOf(@this);
	}

	/// <summary>
	/// Copies nine picture settings from the managed object into the native block. If either side
	/// is null nothing is written, and the native block keeps its earlier values.
	/// CopyPictureDataToSettings copies the same nine fields in the opposite direction.
	/// </summary>
	internal static unsafe void CopySettingsToPictureData(PictureFormatData* pPictureData, Seagull.Data.Formatting.PictureTypeFormatterSettings settings)
	{
		if (settings != null && pPictureData != null)
		{
			PictureFormatData_set_PictureFormat(pPictureData, settings.PictureFormat);
			PictureFormatData_set_PictureColors(pPictureData, settings.PictureColors);
			PictureFormatData_set_PictureDithering(pPictureData, settings.PictureDithering);
			PictureFormatData_set_PictureJPEGQuality(pPictureData, settings.PictureJPEGQuality);
			PictureFormatData_set_PictureSizing(pPictureData, settings.PictureSizing);
			PictureFormatData_set_Width(pPictureData, settings.Width);
			PictureFormatData_set_Height(pPictureData, settings.Height);
			PictureFormatData_set_PictureFitToRectangle(pPictureData, settings.PictureFitToRectangle);
			PictureFormatData_set_PicturePercentageOfOriginalSize(pPictureData, settings.PicturePercentageOfOriginalSize);
		}
	}

	/// <summary>
	/// Reads the same nine fields back into the managed settings. A null on either side leaves the
	/// settings untouched.
	/// </summary>
	internal static unsafe void CopyPictureDataToSettings(Seagull.Data.Formatting.PictureTypeFormatterSettings settings, PictureFormatData* pPictureData)
	{
		if (settings != null && pPictureData != null)
		{
			settings.PictureFormat = PictureFormatData_get_PictureFormat(pPictureData);
			settings.PictureColors = PictureFormatData_get_PictureColors(pPictureData);
			settings.PictureDithering = PictureFormatData_get_PictureDithering(pPictureData);
			settings.PictureJPEGQuality = PictureFormatData_get_PictureJPEGQuality(pPictureData);
			settings.PictureSizing = PictureFormatData_get_PictureSizing(pPictureData);
			settings.Width = PictureFormatData_get_Width(pPictureData);
			settings.Height = PictureFormatData_get_Height(pPictureData);
			settings.PictureFitToRectangle = PictureFormatData_get_PictureFitToRectangle(pPictureData);
			settings.PicturePercentageOfOriginalSize = PictureFormatData_get_PicturePercentageOfOriginalSize(pPictureData);
		}
	}

	/// <summary>
	/// Applies the offset only when pOffsetData is non-null and its enabled flag is set. Otherwise
	/// the boxed input is unboxed and returned unchanged. When enabled, the offset value is
	/// converted to double and passed, with its unit and the sign flag, to the four-argument
	/// overload.
	/// </summary>
	internal static unsafe DateTime ApplyDateTimeOffset(ValueType dateTime, DateTimeOffsetData* pOffsetData, [MarshalAs(UnmanagedType.U1)] bool negativeOffset)
	{
		if (pOffsetData != null && DateTimeOffsetData_get_IsEnabled(pOffsetData))
		{
			return ApplyDateTimeOffset(dateTime, (double)DateTimeOffsetData_get_OffsetValue(pOffsetData), DateTimeOffsetData_get_OffsetUnit(pOffsetData), negativeOffset);
		}
		return (DateTime)dateTime;
	}

	/// <summary>
	/// Converts the SYSTEMTIME to a DateTime, lets the overload apply the offset, and converts the
	/// result back to SYSTEMTIME.
	/// </summary>
	internal static unsafe _SYSTEMTIME ApplySystemTimeOffset(_SYSTEMTIME* dateTimeIn, double offsetValue, int offsetUnit, [MarshalAs(UnmanagedType.U1)] bool negativeOffset)
	{
		return ToSystemTime((ValueType)ApplyDateTimeOffset((ValueType)ToDateTime(dateTimeIn), offsetValue, offsetUnit, negativeOffset));
	}

	/// <summary>
	/// Scans format from left to right and reports whether any character from specifiers appears
	/// outside quoted text and not directly after a backslash. For example, with specifiers "d":
	/// "dd" gives true at index 0, "'d'" and "\d" give false, and "h 'x' d" gives true at the final
	/// d.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasFormatSpecifier(NativeStringRef* format, NativeStringRef* specifiers)
	{
		int length = NativeString_GetLength((NativeCharBuffer*)format);
		bool inQuotes = false;
		bool escaped = false;
		for (int index = 0; index < length; index++)
		{
			char current = NativeString_GetAt((NativeCharBuffer*)format, index);
			// The character after a backslash is skipped whatever it is, including a quote, so
			// "\'" does not open quoted text.
			if (escaped)
			{
				escaped = false;
			}
			else if (inQuotes)
			{
				if (current == '\'')
				{
					inQuotes = false;
				}
			}
			else if (current == '\'')
			{
				inQuotes = true;
			}
			else if (current == '\\')
			{
				escaped = true;
			}
			else if (NativeString_Find(specifiers, current, 0) >= 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Parses with NumberStyles.Any in the current culture, so currency symbols, group separators,
	/// parentheses and exponents are accepted. Only the success flag is returned; the parsed value
	/// is discarded.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TryParseDecimal(NativeStringRef* stringToParse)
	{
		decimal parsed;
		return decimal.TryParse(new string(NativeString_GetString((NativeCharBuffer*)stringToParse)), NumberStyles.Any, CultureInfo.CurrentCulture, out parsed);
	}

	/// <summary>
	/// Returns the current culture's LCID, the same value ParseCultureDouble falls back to.
	/// </summary>
	internal static int GetCurrentLcid()
	{
		return CultureInfo.CurrentCulture.LCID;
	}

	/// <summary>
	/// Turns the '@'-prefixed standard date codes into .NET standard format letters. It also marks
	/// a lone letter as a custom specifier. Null or empty input is returned as is.
	/// </summary>
	internal static string ConvertDateFormatSpecifier(string format)
	{
		if (string.IsNullOrEmpty(format))
		{
			return format;
		}

		const string singleLetterSpecifiers = "dtfgmMsy";
		switch (format)
		{
			// Each of the ten listed codes loses its '@'; for example "@D" becomes "D", which .NET
			// reads as a standard pattern. Any other '@' string falls through unchanged.
			case "@d":
				return "d";
			case "@D":
				return "D";
			case "@f":
				return "f";
			case "@F":
				return "F";
			case "@g":
				return "g";
			case "@G":
				return "G";
			case "@m":
				return "m";
			case "@y":
				return "y";
			case "@t":
				return "t";
			case "@T":
				return "T";
		}

		// .NET reads a one-character format string as a standard format, so a lone letter from the
		// list gets a '%' prefix to make it a custom specifier. For example, "d" becomes "%d", the
		// day of the month, instead of the short-date pattern. A letter outside the list, such as
		// "h", is returned unchanged.
		if (format.Length == 1 && singleLetterSpecifiers.IndexOf(format) >= 0)
		{
			return string.Format("%{0}", format);
		}
		return format;
	}

	/// <summary>
	/// A cultureID of zero or below means the current culture.
	/// </summary>
	internal static unsafe double ParseCultureDouble(NativeStringRef* value, int cultureID)
	{
		if (cultureID <= 0)
		{
			cultureID = CultureInfo.CurrentCulture.LCID;
		}

		// Every failure, whether an unknown culture ID or text that does not parse, is caught and
		// yields 0. A failed parse therefore looks the same as a real zero to the caller.
		try
		{
			string text = new string(NativeString_GetString((NativeCharBuffer*)value));
			CultureInfo culture = new CultureInfo(cultureID);
			return double.Parse(text, culture);
		}
		catch (Exception)
		{
		}
		return 0d;
	}

	/// <summary>
	/// Creates an empty handle for a date-time formatter, which SetDateTimeFormatter fills in.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe DateTimeFormatterHandle* AllocDateTimeFormatterHandle(DateTimeFormatterHandle* structPtr)
	{
		var resource = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*(long*)structPtr = resource.ToInt64();
		return structPtr;
	}

	/// <summary>
	/// Frees the date-time formatter handle and zeroes the slot.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeDateTimeFormatterHandle(DateTimeFormatterHandle* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		instanceHandle.Free();
		*(long*)structPtr = 0;
	}

	/// <summary>
	/// Replaces the handle's target with the date-time formatter.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe DateTimeFormatterHandle* SetDateTimeFormatter(DateTimeFormatterHandle* structPtr, Seagull.Data.Formatting.DateTimeTypeFormatter managedObject)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		instanceHandle.Target = managedObject;
		return structPtr;
	}

	/// <summary>
	/// Casts the target to DateTimeTypeFormatter. A null target yields null.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe Seagull.Data.Formatting.DateTimeTypeFormatter GetDateTimeFormatter(DateTimeFormatterHandle* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		return (Seagull.Data.Formatting.DateTimeTypeFormatter)instanceHandle.Target;
	}

	/// <summary>
	/// Creates an empty handle for a numeric formatter, which SetNumericFormatter fills in.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe NumericFormatterHandle* AllocNumericFormatterHandle(NumericFormatterHandle* structPtr)
	{
		var resource = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*(long*)structPtr = resource.ToInt64();
		return structPtr;
	}

	/// <summary>
	/// Frees the numeric formatter handle and zeroes the slot.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeNumericFormatterHandle(NumericFormatterHandle* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		instanceHandle.Free();
		*(long*)structPtr = 0;
	}

	/// <summary>
	/// Replaces the handle's target with the numeric formatter.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe NumericFormatterHandle* SetNumericFormatter(NumericFormatterHandle* structPtr, Seagull.Data.Formatting.NumericTypeFormatter managedObject)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		instanceHandle.Target = managedObject;
		return structPtr;
	}

	/// <summary>
	/// Casts the target to NumericTypeFormatter. A null target yields null.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe Seagull.Data.Formatting.NumericTypeFormatter GetNumericFormatter(NumericFormatterHandle* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		return (Seagull.Data.Formatting.NumericTypeFormatter)instanceHandle.Target;
	}

	internal static unsafe void CopyFieldNameFlags(RecordSetBridge* @this, DbFieldName* pDbFieldName, Seagull.Data.Core.FieldName fieldName)
	{
		if (pDbFieldName != null && fieldName != null)
		{
			DbFieldName_set_HasPrimaryKey(pDbFieldName, fieldName.HasPrimaryKey);
			DbFieldName_set_IsPrimaryKey(pDbFieldName, fieldName.IsPrimaryKey);
			DbFieldName_set_SupportsDataUpdate(pDbFieldName, fieldName.SupportsDataUpdate);
			DbFieldName_set_HasWritePermissions(pDbFieldName, fieldName.HasWritePermissions);
		}
	}

	/// <summary>
	/// Creates an empty handle for a record set, which SetRecordSet fills in.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecuritySafeCritical]
	internal static unsafe RecordSetHandle* AllocRecordSetHandle(RecordSetHandle* structPtr)
	{
		var resource = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*(long*)structPtr = resource.ToInt64();
		return structPtr;
	}

	/// <summary>
	/// Replaces the handle's target with the record set.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe RecordSetHandle* SetRecordSet(RecordSetHandle* structPtr, Seagull.Data.RecordSet managedObject)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		instanceHandle.Target = managedObject;
		return structPtr;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe Seagull.Data.RecordSet GetRecordSetTarget(RecordSetHandle* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		return (Seagull.Data.RecordSet)instanceHandle.Target;
	}

	/// <summary>
	/// Unlike the other Alloc functions, this one gives the handle a new, empty metadata object as
	/// its target, so Get calls work straight away. DisposeDocumentMetadata must release it later.
	/// </summary>
	internal static unsafe DocumentMetadata* AllocDocumentMetadata(DocumentMetadata* structPtr)
	{
		var resource = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(new Seagull.Editors.Metadata.DocumentMetadata());
		*(long*)structPtr = resource.ToInt64();
		return structPtr;
	}

	/// <summary>
	/// Treats the metadata struct as a handle slot and frees it through FreeDocumentMetadataHandle,
	/// which also zeroes the slot.
	/// </summary>
	internal static unsafe void DisposeDocumentMetadata(DocumentMetadata* structPtr)
	{
		FreeDocumentMetadataHandle((DocumentMetadataHandle*)structPtr);
	}

	/// <summary>
	/// Copies the native XML text to a string and loads it into the metadata object through
	/// FromXML.
	/// </summary>
	internal static unsafe void LoadMetadataFromXml(DocumentMetadata* @this, NativeStringRef* xml)
	{
		GetDocumentMetadataTarget((DocumentMetadataHandle*)@this).FromXML(new string(NativeString_GetString((NativeCharBuffer*)xml)));
	}

	/// <summary>
	/// The metadata object is cast to Dictionary&lt;string, string&gt;, so it must be one, or the
	/// cast throws. The indexer adds the name or overwrites its existing value. The method returns
	/// true whenever it does not throw.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SetMetadataEntry(DocumentMetadata* @this, NativeStringRef* name, NativeStringRef* value)
	{
		((Dictionary<string, string>)GetDocumentMetadata((DocumentMetadataHandle*)@this))[new string(NativeString_GetString((NativeCharBuffer*)name))] = new string(NativeString_GetString((NativeCharBuffer*)value));
		return true;
	}

	/// <summary>
	/// Works like SetMetadataEntry, but takes an already-managed value and stores it as given, null
	/// included.
	/// </summary>
	internal static unsafe void SetMetadataString(DocumentMetadata* @this, NativeStringRef* name, string value)
	{
		((Dictionary<string, string>)GetDocumentMetadata((DocumentMetadataHandle*)@this))[new string(NativeString_GetString((NativeCharBuffer*)name))] = value;
	}

	/// <summary>
	/// Starts the utility's asynchronous user-info retrieval and returns without waiting for it.
	/// </summary>
	internal static void RetreiveUserInfoAsync()
	{
		Seagull.Editors.Metadata.DocumentMetadataUtility.RetreiveUserInfoAsync();
	}

	/// <summary>
	/// Frees the metadata handle and zeroes the slot.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void FreeDocumentMetadataHandle(DocumentMetadataHandle* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		instanceHandle.Free();
		*(long*)structPtr = 0;
	}

	/// <summary>
	/// Casts the target to the metadata type. GetDocumentMetadataTarget below does the same.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe Seagull.Editors.Metadata.DocumentMetadata GetDocumentMetadata(DocumentMetadataHandle* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		return (Seagull.Editors.Metadata.DocumentMetadata)instanceHandle.Target;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe Seagull.Editors.Metadata.DocumentMetadata GetDocumentMetadataTarget(DocumentMetadataHandle* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		return (Seagull.Editors.Metadata.DocumentMetadata)instanceHandle.Target;
	}

	/// <summary>
	/// Uses the same allocate, construct and free-on-throw steps as CreateColumnManager, with a
	/// 232-byte block.
	/// </summary>
	internal static unsafe CObject* CreateDocumentMetadataControl()
	{
		DocumentMetadataControl* memory = (DocumentMetadataControl*)@new(232ul);
		bool constructed = false;
		DocumentMetadataControl* result;
		try
		{
			result = memory != null ? ConstructDocumentMetadataControl(memory) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(&FreeRaw, memory);
			}
		}
		return (CObject*)result;
	}

	internal static unsafe CRuntimeClass* GetDocumentMetadataControlClass()
	{
		return DocumentMetadataControlRuntimeClass();
	}

	/// <summary>
	/// A message claimed by FilterControlMessage returns 1 and never reaches the base window's
	/// PreTranslateMessage. Every other message gets the base result.
	/// </summary>
	internal static unsafe int PreTranslateControlMessage(DocumentMetadataControl* @this, tagMSG* pMsg)
	{
		if (FilterControlMessage(pMsg))
		{
			return 1;
		}
		return CWndPreTranslateMessage((CWnd*)@this, pMsg);
	}

	/// <summary>
	/// Only page ID 12313 produces a page. Any other ID returns null without allocating anything.
	/// </summary>
	internal static unsafe DotNetDfWizardPage* CreateDfWizardPage(uint pageId)
	{
		if (pageId != 12313u)
		{
			return null;
		}

		// Builds the page with the same allocate, construct and free-on-throw steps as the other
		// factories, using a 912-byte block.
		DfWizardPageSelectGlobalDataField* memory = (DfWizardPageSelectGlobalDataField*)@new(912ul);
		bool constructed = false;
		DfWizardPageSelectGlobalDataField* result;
		try
		{
			result = memory != null ? ConstructSelectGlobalDataFieldPage(memory) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(&FreeRaw, memory);
			}
		}
		return (DotNetDfWizardPage*)result;
	}

	/// <summary>
	/// Releasing a node list is handled by its base-list release.
	/// </summary>
	internal static unsafe void ReleaseSequenceNode(std.SequenceNodeList* @this)
	{
		ReleaseSequenceNodeBase((std.SequenceNodeListBase*)@this);
	}

	internal static unsafe void ReleaseSequenceIterator(std.SequenceIterator* @this)
	{
		DestroySequenceIterator(@this);
	}

	/// <summary>
	/// Creates an empty handle for the drop-down proxy delegate, which SetDropDownDelegate fills
	/// in.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe DropDownHandle* AllocDropDownHandle(DropDownHandle* structPtr)
	{
		var resource = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*(long*)structPtr = resource.ToInt64();
		return structPtr;
	}

	/// <summary>
	/// Frees the drop-down handle and zeroes the slot.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeDropDownHandle(DropDownHandle* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		instanceHandle.Free();
		*(long*)structPtr = 0;
	}

	/// <summary>
	/// Replaces the handle's target with the drop-down's proxy delegate.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe DropDownHandle* SetDropDownDelegate(DropDownHandle* structPtr, DotNetPathAwareDropDown.delegate_proxy_type managedObject)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		instanceHandle.Target = managedObject;
		return structPtr;
	}

	/// <summary>
	/// Casts the target to the drop-down proxy delegate type. GetDropDownProxy below does the same.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe DotNetPathAwareDropDown.delegate_proxy_type GetDropDownDelegate(DropDownHandle* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		return (DotNetPathAwareDropDown.delegate_proxy_type)instanceHandle.Target;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe DotNetPathAwareDropDown.delegate_proxy_type GetDropDownProxy(DropDownHandle* structPtr)
	{
		var resource = new System.IntPtr(*(long*)structPtr);
		var instanceHandle = (System.Runtime.InteropServices.GCHandle)resource;
		return (DotNetPathAwareDropDown.delegate_proxy_type)instanceHandle.Target;
	}

	/// <summary>
	/// Frees a single node with delete. count is not read, so each call releases exactly the node
	/// pointed to.
	/// </summary>
	internal static unsafe void FreeMapNode(std.MapNodeAllocator* @this, std.MapTree._Node* _Ptr, ulong count)
	{
		delete(_Ptr);
	}

	internal static unsafe void FreePathItemNode(NativeSlotOne* @this, PathItemInfo* _Ptr, ulong count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Reinterprets a node pointer as a pointer to a node pointer, with no indirection. Reading
	/// through the result reads the node's first pointer-sized field.
	/// </summary>
	internal static unsafe std.MapTree._Node** AsNodePointer(std.MapTree._Node* _Pnode)
	{
		return (std.MapTree._Node**)_Pnode;
	}

	/// <summary>
	/// Returns the managed drop-down that belongs to this native window.
	/// </summary>
	internal static unsafe BarTender.Managed.Controls.PathAwareDropDown GetPathAwareDropDown(Microsoft.VisualC.MFC.PathAwareDropDownWindow* @this)
	{
		return PathAwareDropDownOf(@this);
	}

	internal static unsafe void DestroyPathAwareDropDownWindow(Microsoft.VisualC.MFC.PathAwareDropDownWindow* @this)
	{
		CWndDestroyWindow((CWnd*)@this);
	}

	/// <summary>
	/// Returns true for every control.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsDropdownRecordPickerValid(DropdownRecordPickerControlData* @this)
	{
		return true;
	}

	/// <summary>
	/// Uses the same allocate, construct and free-on-throw steps as the other factories, with a
	/// 2368-byte block.
	/// </summary>
	internal static unsafe CObject* CreateDropdownRecordPickerControl()
	{
		DropdownRecordPickerControlData* memory = (DropdownRecordPickerControlData*)@new(2368ul);
		bool constructed = false;
		DropdownRecordPickerControlData* result;
		try
		{
			result = memory != null ? ConstructDropdownRecordPickerControlData(memory) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(&FreeRaw, memory);
			}
		}
		return (CObject*)result;
	}

	internal static unsafe CRuntimeClass* GetDropdownRecordPickerClass()
	{
		return DropdownRecordPickerRuntimeClass();
	}

	internal static unsafe ObjectData* CloneDropdownRecordPickerControl(DropdownRecordPickerControlData* @this)
	{
		DropdownRecordPickerControlData* memory = (DropdownRecordPickerControlData*)@new(2368ul);
		bool constructed = false;
		DropdownRecordPickerControlData* result;
		try
		{
			result = memory != null ? ConstructDropdownRecordPickerControlData(memory) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(&FreeRaw, memory);
			}
		}
		return (ObjectData*)result;
	}
}
