/*
 * Provides static helpers that let native code hold managed objects and call managed services.
 * Many helper groups store a GCHandle as a 64-bit value in the first eight bytes of a native
 * holder. Allocate creates a handle with no target, Set attaches an object, Get or Read return it
 * cast to one type, and Free releases the handle and zeroes the slot, so each holder must be
 * allocated before Set or Get and freed at most once per allocation. Security helpers load the
 * security XML into a SecurityXmlDoc, query or edit it, and write changes back only when
 * HasGlobalPermission allows. Printer helpers reload PrintingFeaturesDatabase before reading it
 * and save it after clearing redirections. Other members forward to native routines for memory,
 * archives, strings, windows and GUIDs, convert grid view types, and expose the print job event
 * monitor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Seagull.PrinterSetup.PrinterSettingsConfiguration;
using Seagull.Services.SecuritySettings.Client;
using Seagull.Services.SecuritySettings.Contracts;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BarTendExample")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BarTend.Tests")]

internal partial class Module1
{
    /// <summary>
    /// This and DisposeObjectListRef both reinterpret their pointer as a CObList and hand it to
    /// DestroyObList, so the argument must point at a list object; the declared parameter type is
    /// the only difference between them.
    /// </summary>
    internal static unsafe void DisposeObjectList(ObjectListHandle* list)
    {
        DestroyObList((CObList*)list);
    }
    
    internal static unsafe void DisposeObjectListRef(ConfigBlock* list)
    {
        DestroyObList((CObList*)list);
    }
    
    /// <summary>
    /// Copies _N bytes from _S2 into _S1 through memcpy_s, where _S1max is the capacity of the
    /// destination, and turns the returned code into either a normal return or an exception.
    /// </summary>
    internal static unsafe void CopyMemorySafe(void* _S1, ulong _S1max, void* _S2, ulong _N)
    {
        int result = memcpy_s(_S1, _S1max, _S2, _N);
        switch (result)
        {
            // Zero and 80 both return without an exception.
            case 0:
            case 80:
                break;
            
            // 12 is the only code mapped to a memory exception.
            case 12:
                AfxThrowMemoryException();
                break;
            
            // 22, 34 and every code not listed above raise an invalid-argument exception; for
            // example, a return of 5 lands here.
            case 22:
            case 34:
            default:
                AfxThrowInvalidArgException();
                break;
        }
    }
    
    /// <summary>
    /// Takes a pointer and a location and does nothing with either, so calling it releases no
    /// storage; it is distinct from the single-argument delete used by FreeRaw and the std release
    /// helpers.
    /// </summary>
    internal static unsafe void delete(void* pointer, void* place)
    {
    }
    
    /// <summary>
    /// GCHandle.Alloc(null) creates a normal handle with no target yet. Its IntPtr form is stored
    /// as a 64-bit integer in the first eight bytes of the slot, and the slot is returned so the
    /// call can be chained. The handle stays allocated until FreeGcHandle, and SetGcHandleDataSet
    /// attaches the DataSet later.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecuritySafeCritical()]
    internal static unsafe GcHandleSlot* AllocateGcHandle(GcHandleSlot* slot)
    {
        System.IntPtr handlePointer = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(null));
        *((long*)slot) = handlePointer.ToInt64();
        return slot;
    }
    
    /// <summary>
    /// Rebuilds the GCHandle from the stored 64-bit value, frees it and writes zero back, so the
    /// slot no longer holds the released value. Call it at most once per allocation; the slot needs
    /// AllocateGcHandle again before any further Set or Get.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecurityCritical()]
    internal static unsafe void FreeGcHandle(GcHandleSlot* slot)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)slot));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        handle.Free();
        *((long*)slot) = 0;
    }
    
    /// <summary>
    /// Replaces the target of the existing handle without allocating a new one. A normal handle
    /// keeps that DataSet reachable for the garbage collector until the target changes or the
    /// handle is freed. Passing null clears the target.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecurityCritical()]
    internal static unsafe GcHandleSlot* SetGcHandleDataSet(GcHandleSlot* slot, DataSet target)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)slot));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        handle.Target = target;
        return slot;
    }
    
    /// <summary>
    /// Returns the target cast to DataSet. If nothing has been set, the target is null and null is
    /// returned; a target of another type makes the cast throw InvalidCastException.
    /// </summary>
    [global::System.Security.SecuritySafeCritical()]
    internal static unsafe DataSet GetGcHandleDataSet(GcHandleSlot* slot)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)slot));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        return (DataSet)handle.Target;
    }
    
    /// <summary>
    /// Performs the same read as GetGcHandleDataSet, step for step, so either may be used.
    /// </summary>
    [global::System.Security.SecuritySafeCritical()]
    internal static unsafe DataSet ReadGcHandleDataSet(GcHandleSlot* slot)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)slot));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        return (DataSet)handle.Target;
    }
    
    /// <summary>
    /// Both release helpers here reinterpret their argument as an SObject and pass it to
    /// DestroySObject.
    /// </summary>
    internal static unsafe void ReleaseAppData(AppData* data)
    {
        DestroySObject((SObject*)data);
    }
    
    internal static unsafe void ReleasePerformanceData(PerformanceSeagullPTFData* data)
    {
        DestroySObject((SObject*)data);
    }
    
    /// <summary>
    /// Fetches the security XML text from SecurityManager, parses it into a SecurityXmlDoc and
    /// returns both in a Doc. A caller can then edit the parsed form and still pass the loaded text
    /// to WriteUpdatedSecurityXmlDocument, as DisableSecurity, ClearSecurityActions and
    /// DisableEncryptionOnSave do.
    /// </summary>
    internal static Doc LoadSecurityDoc()
    {
        Doc result;
        SecurityXmlDoc securityDoc;
        string xml = SecurityManager.Instance.GetSecurityXmlDocument();
        securityDoc = new SecurityXmlDoc();
        securityDoc.Load(xml);
        result = new Doc();
        result.xml = xml;
        result.doc = securityDoc;
        return result;
    }
    
    /// <summary>
    /// Reads EncryptWhenSaving from a freshly loaded security document, but only when security is
    /// enabled. With security disabled it returns false without loading the XML, whatever the
    /// stored setting is. The U1 marshalling gives native callers a one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsEncryptWhenSavingEnabled()
    {
        if (!SecurityManager.Instance.IsSecurityEnabled())
        {
            return false;
        }
        
        SecurityXmlDoc securityDoc;
        string xml = SecurityManager.Instance.GetSecurityXmlDocument();
        securityDoc = new SecurityXmlDoc();
        securityDoc.Load(xml);
        return securityDoc.EncryptWhenSaving;
    }
    
    /// <summary>
    /// Reports SecurityManager's enabled flag directly, without loading the XML.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSecurityActive()
    {
        return SecurityManager.Instance.IsSecurityEnabled();
    }
    
    /// <summary>
    /// Returns true when security is enabled and at least one digital signature element or logging
    /// element has a nonzero Actions value. Signatures are scanned first, and the scan stops at the
    /// first match. For example, one logging entry with Actions 2 and every signature at 0 yields
    /// true. With security disabled the result is false without reading the XML, and empty
    /// dictionaries also give false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasUnrestrictedActions()
    {
        if (!SecurityManager.Instance.IsSecurityEnabled())
        {
            return false;
        }
        
        SecurityXmlDoc securityDoc;
        string xml = SecurityManager.Instance.GetSecurityXmlDocument();
        securityDoc = new SecurityXmlDoc();
        securityDoc.Load(xml);
        Dictionary<SecurityApplication, ApplicationLoggingElement>.ValueCollection.Enumerator loggingEnumerator;
        Dictionary<SecurityApplication, ApplicationSignatureElement>.ValueCollection.Enumerator signatureEnumerator = securityDoc.DigitalSignatures.Values.GetEnumerator();
        while (signatureEnumerator.MoveNext())
        {
            if (signatureEnumerator.Current.Actions != 0)
            {
                return true;
            }
        }
        
        loggingEnumerator = securityDoc.Logging.Values.GetEnumerator();
        while (loggingEnumerator.MoveNext())
        {
            if (loggingEnumerator.Current.Actions != 0)
            {
                return true;
            }
        }
        
        return false;
    }
    
    /// <summary>
    /// Reloads PrintingFeaturesDatabase so the answer reflects the stored settings, then returns
    /// true as soon as one printer redirects on error state, when offline or when its queue is
    /// paused. A printer with all three flags false is skipped, and a database with no printers
    /// gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasRedirectedPrinters()
    {
        PrintingFeaturesDatabase.Reload();
        IEnumerator<PrinterSettingsPrinter> printers = PrintingFeaturesDatabase.PrinterSettings.Printers.GetEnumerator();
        PrinterSettingsPrinter printer;
        try
        {
            while (printers.MoveNext())
            {
                printer = printers.Current;
                if (!printer.RedirectionSettings.RedirectOnPrinterInErrorState && !printer.RedirectionSettings.RedirectOnPrinterOffline && !printer.RedirectionSettings.RedirectOnPrinterQueuePaused)
                {
                    continue;
                }
                
                return true;
            }
        }
        finally
        {
            // This disposes the enumerator on both the early true return and the normal end of the
            // loop.
            if (printers != null)
            {
                printers.Dispose();
            }
        }
        
        return false;
    }
    
    /// <summary>
    /// Does nothing unless HasGlobalPermission grants the security modification permission. When it
    /// is granted, it clears Security.SecurityEnabled in a freshly loaded document and writes the
    /// serialized result back together with the loaded text; every other setting keeps the value it
    /// was loaded with.
    /// </summary>
    internal static void DisableSecurity()
    {
        if (HasGlobalPermission(SSecurityCenterSupport.SecurityPermission.ModifySecurityWindowsUAC, SSecurityCenterSupport.InteractiveType.ModalPromptUserAccountControlSecurity, false))
        {
            SecurityXmlDoc securityDoc;
            Doc loaded = LoadSecurityDoc();
            securityDoc = loaded.doc;
            securityDoc.Security.SecurityEnabled = false;
            SecurityManager.Instance.WriteUpdatedSecurityXmlDocument(loaded.xml, securityDoc.Serialize(true));
        }
    }
    
    /// <summary>
    /// Under the same permission check as DisableSecurity, sets Actions to 0 on every digital
    /// signature and every logging element, then writes the document back once. Afterwards
    /// HasUnrestrictedActions returns false as long as no other change to the document is made.
    /// </summary>
    internal static void ClearSecurityActions()
    {
        if (HasGlobalPermission(SSecurityCenterSupport.SecurityPermission.ModifySecurityWindowsUAC, SSecurityCenterSupport.InteractiveType.ModalPromptUserAccountControlSecurity, false))
        {
            SecurityXmlDoc securityDoc;
            Doc loaded = LoadSecurityDoc();
            securityDoc = loaded.doc;
            Dictionary<SecurityApplication, ApplicationLoggingElement>.ValueCollection.Enumerator loggingEnumerator;
            Dictionary<SecurityApplication, ApplicationSignatureElement>.ValueCollection.Enumerator signatureEnumerator = securityDoc.DigitalSignatures.Values.GetEnumerator();
            // The MoveNext before the do loop skips the body for an empty collection; the loop
            // then visits each value once.
            if (signatureEnumerator.MoveNext())
            {
                do
                {
                    signatureEnumerator.Current.Actions = 0;
                }
                while (signatureEnumerator.MoveNext());
            }
            
            loggingEnumerator = securityDoc.Logging.Values.GetEnumerator();
            if (loggingEnumerator.MoveNext())
            {
                do
                {
                    loggingEnumerator.Current.Actions = 0;
                }
                while (loggingEnumerator.MoveNext());
            }
            
            // The document is written even when nothing changed, for example when both
            // dictionaries are empty.
            SecurityManager.Instance.WriteUpdatedSecurityXmlDocument(loaded.xml, securityDoc.Serialize(true));
        }
    }
    
    /// <summary>
    /// Requires the printing features permission rather than the security one. Reloads the
    /// database, turns off each of the three redirection flags that is set, marks the matching
    /// Specified flag true, and saves once after the loop.
    /// </summary>
    internal static void ClearPrinterRedirections()
    {
        if (HasGlobalPermission(SSecurityCenterSupport.SecurityPermission.ModifyPrintingFeaturesFullUAC, SSecurityCenterSupport.InteractiveType.ModalPromptUserAccountControlSecurity, false))
        {
            PrintingFeaturesDatabase.Reload();
            PrinterSettingsPrinter printer;
            IEnumerator<PrinterSettingsPrinter> printers = PrintingFeaturesDatabase.PrinterSettings.Printers.GetEnumerator();
            try
            {
                while (printers.MoveNext())
                {
                    printer = printers.Current;
                    // Flags that are already false are left alone, so their Specified values are
                    // not touched; for a printer with only the offline flag set, just that pair
                    // changes.
                    if (printer.RedirectionSettings.RedirectOnPrinterInErrorState)
                    {
                        printer.RedirectionSettings.RedirectOnPrinterInErrorState = false;
                        printer.RedirectionSettings.RedirectOnPrinterInErrorStateSpecified = true;
                    }
                    
                    if (printer.RedirectionSettings.RedirectOnPrinterOffline)
                    {
                        printer.RedirectionSettings.RedirectOnPrinterOffline = false;
                        printer.RedirectionSettings.RedirectOnPrinterOfflineSpecified = true;
                    }
                    
                    if (printer.RedirectionSettings.RedirectOnPrinterQueuePaused)
                    {
                        printer.RedirectionSettings.RedirectOnPrinterQueuePaused = false;
                        printer.RedirectionSettings.RedirectOnPrinterQueuePausedSpecified = true;
                    }
                }
            }
            finally
            {
                if (printers != null)
                {
                    printers.Dispose();
                }
            }
            
            // Save is reached only when the loop and the disposal finish without an exception; a
            // failure partway means no save happens in this call.
            PrintingFeaturesDatabase.Save();
        }
    }
    
    /// <summary>
    /// Under the security permission, sets EncryptWhenSaving to false and writes the document back,
    /// after which IsEncryptWhenSavingEnabled reads false.
    /// </summary>
    internal static void DisableEncryptionOnSave()
    {
        if (HasGlobalPermission(SSecurityCenterSupport.SecurityPermission.ModifySecurityWindowsUAC, SSecurityCenterSupport.InteractiveType.ModalPromptUserAccountControlSecurity, false))
        {
            SecurityXmlDoc securityDoc;
            Doc loaded = LoadSecurityDoc();
            securityDoc = loaded.doc;
            securityDoc.EncryptWhenSaving = false;
            SecurityManager.Instance.WriteUpdatedSecurityXmlDocument(loaded.xml, securityDoc.Serialize(true));
        }
    }
    
    /// <summary>
    /// Allocates nBytes with malloc and stores the pointer in the first pointer-sized field of the
    /// buffer, where FreeBuffer later finds it. A null result goes to ThrowIfFailed with the one
    /// code that ThrowIfFailed maps to a memory exception.
    /// </summary>
    internal static unsafe void AllocateBuffer(ATL.AnsiTempBuffer* buffer, ulong nBytes)
    {
        sbyte* memory = (sbyte*)malloc(nBytes);
        if (memory == null)
        {
            ThrowIfFailed(-2147024882);
        }
        
        *((sbyte**)buffer) = memory;
    }
    
    /// <summary>
    /// Frees the pointer that AllocateBuffer stored, so use it only on a buffer filled by that
    /// method.
    /// </summary>
    internal static unsafe void FreeBuffer(ATL.AnsiTempBuffer* buffer)
    {
        free(*((void**)buffer));
    }
    
    /// <summary>
    /// Wide counterpart of AllocateBuffer. nBytes is a byte count, not a character count, so room
    /// for 10 chars needs 20.
    /// </summary>
    internal static unsafe void AllocateWideBuffer(ATL.WideTempBuffer* buffer, ulong nBytes)
    {
        char* memory = (char*)malloc(nBytes);
        if (memory == null)
        {
            ThrowIfFailed(-2147024882);
        }
        
        *((char**)buffer) = memory;
    }
    
    /// <summary>
    /// Frees the pointer stored by AllocateWideBuffer.
    /// </summary>
    internal static unsafe void FreeWideBuffer(ATL.WideTempBuffer* buffer)
    {
        free(*((void**)buffer));
    }
    
    /// <summary>
    /// Writes the string length with AfxWriteStringLength, passing 1 as its third argument, then
    /// writes the characters as raw bytes at two bytes each. A 5-character string gives a length of
    /// 5 followed by 10 bytes. Returns the archive so calls can be chained.
    /// </summary>
    internal static unsafe CArchive* WriteStringToArchive(CArchive* archive, ATL.NativeStringRef* str)
    {
        AfxWriteStringLength(archive, (ulong)GetStringLength((ATL.NativeCharBuffer*)str), 1);
        WriteArchiveBytes(archive, GetStringBuffer((ATL.NativeCharBuffer*)str), (uint)(GetStringLength((ATL.NativeCharBuffer*)str) * 2));
        return archive;
    }
    
    /// <summary>
    /// Has no success test, so every call goes on to raise an exception. The single code compared
    /// here becomes a memory exception, which is how the allocation helpers above use it. Any other
    /// value is passed to AfxThrowOleException.
    /// </summary>
    internal static void ThrowIfFailed(int hr)
    {
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }
        
        AfxThrowOleException(hr);
    }
    
    /// <summary>
    /// Appends newElement at the tail of the list, viewed as a CPtrList, and returns the position
    /// of the new node.
    /// </summary>
    internal static unsafe __POSITION* AddFieldToList(FieldList* list, DbFieldName* newElement)
    {
        return AddTailToList((CPtrList*)list, newElement);
    }
    
    /// <summary>
    /// Reports the IsValid flag of the OEM data singleton without any further check.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsOemLicenseValid()
    {
        return Seagull.License.Edition.OemData.Instance.IsValid;
    }
    
    /// <summary>
    /// Treats the setting as a native string reference and destroys it, so the setting must begin
    /// with such a string.
    /// </summary>
    internal static unsafe void ReleaseTemplateSetting(PrinterCodeTemplateSetting* setting)
    {
        DestroyNativeString((ATL.NativeStringRef*)setting);
    }
    
    /// <summary>
    /// Deletes the pointer held in the first field of the buffer; the buffer struct itself is not
    /// released here.
    /// </summary>
    internal static unsafe void ReleaseStdBuffer(std.StdBuffer* buffer)
    {
        delete(*((void**)buffer));
    }
    
    /// <summary>
    /// Only _Ptr is deleted; the allocator and count arguments are not read.
    /// </summary>
    internal static unsafe void ReleaseStdNode(std.NodeAllocator* allocator, std.NodeList._Node* _Ptr, ulong count)
    {
        delete(_Ptr);
    }
    
    /// <summary>
    /// Uses the same slot pattern as AllocateGcHandle, for a HandleHolder that carries a
    /// TablePaginator.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecuritySafeCritical()]
    internal static unsafe HandleHolder* AllocateHandleHolder(HandleHolder* holder)
    {
        System.IntPtr handlePointer = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(null));
        *((long*)holder) = handlePointer.ToInt64();
        return holder;
    }
    
    /// <summary>
    /// Frees the holder's handle and zeroes the slot; pair it with exactly one AllocateHandleHolder
    /// call.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecurityCritical()]
    internal static unsafe void FreeHandleHolder(HandleHolder* holder)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        handle.Free();
        *((long*)holder) = 0;
    }
    
    /// <summary>
    /// Attaches the paginator to the existing handle; a later call replaces it.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecurityCritical()]
    internal static unsafe HandleHolder* SetPaginatorHandle(HandleHolder* holder, BarTender.Managed.Layout.TablePaginator target)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        handle.Target = target;
        return holder;
    }
    
    /// <summary>
    /// Returns the attached paginator, or null when none was set.
    /// </summary>
    [global::System.Security.SecuritySafeCritical()]
    internal static unsafe BarTender.Managed.Layout.TablePaginator GetPaginatorHandle(HandleHolder* holder)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        return (BarTender.Managed.Layout.TablePaginator)handle.Target;
    }
    
    internal static unsafe void* AllocateRaw(ulong nSize)
    {
        return @new(nSize);
    }
    
    internal static unsafe void FreeRaw(void* p)
    {
        delete(p);
    }
    
    /// <summary>
    /// Maps stored integers 0 to 5 to grid view types in the order None, Title, Source,
    /// VariableData, VisualState, Barcode. Any other value, such as -1 or 6, becomes None.
    /// ToGridViewIndex is the inverse, so 3 goes to VariableData and back to 3.
    /// </summary>
    internal static Seagull.Forms.Controls.GridViewType ToGridViewType(int type)
    {
        switch (type)
        {
            case 0:
                return Seagull.Forms.Controls.GridViewType.None;
            
            case 1:
                return Seagull.Forms.Controls.GridViewType.Title;
            
            case 2:
                return Seagull.Forms.Controls.GridViewType.Source;
            
            case 3:
                return Seagull.Forms.Controls.GridViewType.VariableData;
            
            case 4:
                return Seagull.Forms.Controls.GridViewType.VisualState;
            
            case 5:
                return Seagull.Forms.Controls.GridViewType.Barcode;
            
            default:
                return Seagull.Forms.Controls.GridViewType.None;
        
        }
    }
    
    /// <summary>
    /// Any enum value outside the six listed, such as a cast integer, falls through to 0, the same
    /// as None, so ToGridViewType(ToGridViewIndex(x)) returns None for such an x.
    /// </summary>
    internal static int ToGridViewIndex(Seagull.Forms.Controls.GridViewType type)
    {
        switch (type)
        {
            case Seagull.Forms.Controls.GridViewType.None:
                return 0;
            
            case Seagull.Forms.Controls.GridViewType.Title:
                return 1;
            
            case Seagull.Forms.Controls.GridViewType.Source:
                return 2;
            
            case Seagull.Forms.Controls.GridViewType.VariableData:
                return 3;
            
            case Seagull.Forms.Controls.GridViewType.VisualState:
                return 4;
            
            case Seagull.Forms.Controls.GridViewType.Barcode:
                return 5;
        
        }
        
        return 0;
    }
    
    /// <summary>
    /// Allocates 88 bytes, constructs a ColumnInfo in them and returns it as a CObject. If the
    /// allocation returns null, the result is null and nothing is constructed.
    /// </summary>
    internal static unsafe CObject* CreateColumnInfo()
    {
        ColumnInfo* memory = (ColumnInfo*)@new(88);
        bool constructed = false;
        ColumnInfo* result;
        try
        {
            if (memory != null)
            {
                result = ConstructColumnInfo(memory);
                // This is set only after ConstructColumnInfo returns, so an exception from the
                // constructor leaves it false.
                constructed = true;
            }
            else
            {
                result = null;
                constructed = true;
            }
        }
        finally
        {
            // After a constructor exception, the raw memory and FreeRaw are handed to the unwind
            // helper before the exception propagates.
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor(&FreeRaw, memory);
            }
        }
        
        return (CObject*)result;
    }
    
    /// <summary>
    /// Returns the ColumnInfo runtime class, matching the objects that CreateColumnInfo creates.
    /// </summary>
    internal static unsafe CRuntimeClass* GetRuntimeClass()
    {
        return GetColumnInfoRuntimeClass();
    }
    
    internal static unsafe CArchive* ReadIntFromArchive(CArchive* archive, int* value)
    {
        return ExtractIntFromArchive(archive, value);
    }
    
    /// <summary>
    /// Each Destroy...Window helper in this class views its host as a CWnd and passes it to
    /// DestroyCWnd.
    /// </summary>
    internal static unsafe void DestroyWindowHandle(Microsoft.VisualC.MFC.DropdownPageHost* window)
    {
        DestroyCWnd((CWnd*)window);
    }
    
    /// <summary>
    /// Does nothing; the page passed in is not touched.
    /// </summary>
    internal static unsafe void ReleaseDropdownPage(DropdownListBoxPage* page)
    {
    }
    
    /// <summary>
    /// Rebuilds the handle stored in the holder and returns its target as a CWinFormsEventsHelper;
    /// ReadWinFormsEventsHelper does exactly the same.
    /// </summary>
    [global::System.Security.SecuritySafeCritical()]
    internal static unsafe Microsoft.VisualC.MFC.CWinFormsEventsHelper GetWinFormsEventsHelper(WinFormsEventsRef* holder)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        return (Microsoft.VisualC.MFC.CWinFormsEventsHelper)handle.Target;
    }
    
    [global::System.Security.SecuritySafeCritical()]
    internal static unsafe Microsoft.VisualC.MFC.CWinFormsEventsHelper ReadWinFormsEventsHelper(WinFormsEventsRef* holder)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        return (Microsoft.VisualC.MFC.CWinFormsEventsHelper)handle.Target;
    }
    
    /// <summary>
    /// Applies the slot pattern to the dropdown page's delegate proxy: allocate empty, set, read,
    /// free.
    /// </summary>
    [global::System.Security.SecuritySafeCritical()]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe EventProxyHolder* AllocateEventHandle(EventProxyHolder* holder)
    {
        System.IntPtr handlePointer = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(null));
        *((long*)holder) = handlePointer.ToInt64();
        return holder;
    }
    
    /// <summary>
    /// Frees the handle and zeroes the slot; a freed slot must be allocated again before
    /// SetDropdownProxy.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecurityCritical()]
    internal static unsafe void FreeEventHandle(EventProxyHolder* holder)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        handle.Free();
        *((long*)holder) = 0;
    }
    
    /// <summary>
    /// While attached, the normal handle keeps the delegate reachable, so native code can hold the
    /// holder without the delegate being collected.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecurityCritical()]
    internal static unsafe EventProxyHolder* SetDropdownProxy(EventProxyHolder* holder, DropdownListBoxPage.delegate_proxy_type target)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        handle.Target = target;
        return holder;
    }
    
    /// <summary>
    /// Returns the attached delegate, or null if none was set; ReadDropdownProxy is identical.
    /// </summary>
    [global::System.Security.SecuritySafeCritical()]
    internal static unsafe DropdownListBoxPage.delegate_proxy_type GetDropdownProxy(EventProxyHolder* holder)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        return (DropdownListBoxPage.delegate_proxy_type)handle.Target;
    }
    
    [global::System.Security.SecuritySafeCritical()]
    internal static unsafe DropdownListBoxPage.delegate_proxy_type ReadDropdownProxy(EventProxyHolder* holder)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        return (DropdownListBoxPage.delegate_proxy_type)handle.Target;
    }
    
    internal static unsafe void DestroyColumnsPageWindow(Microsoft.VisualC.MFC.ColumnsPageHost* window)
    {
        DestroyCWnd((CWnd*)window);
    }
    
    /// <summary>
    /// Applies the same slot pattern to the layout columns page proxy, with a matching Free, Set,
    /// Get and Read.
    /// </summary>
    [global::System.Security.SecuritySafeCritical()]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ColumnsProxyHolder* AllocateLayoutColumnsProxy(ColumnsProxyHolder* holder)
    {
        System.IntPtr handlePointer = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(null));
        *((long*)holder) = handlePointer.ToInt64();
        return holder;
    }
    
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecurityCritical()]
    internal static unsafe void FreeLayoutColumnsProxy(ColumnsProxyHolder* holder)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        handle.Free();
        *((long*)holder) = 0;
    }
    
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecurityCritical()]
    internal static unsafe ColumnsProxyHolder* SetLayoutColumnsProxy(ColumnsProxyHolder* holder, LayoutColumnsPage.delegate_proxy_type target)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        handle.Target = target;
        return holder;
    }
    
    [global::System.Security.SecuritySafeCritical()]
    internal static unsafe LayoutColumnsPage.delegate_proxy_type GetLayoutColumnsProxy(ColumnsProxyHolder* holder)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        return (LayoutColumnsPage.delegate_proxy_type)handle.Target;
    }
    
    [global::System.Security.SecuritySafeCritical()]
    internal static unsafe LayoutColumnsPage.delegate_proxy_type ReadLayoutColumnsProxy(ColumnsProxyHolder* holder)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        return (LayoutColumnsPage.delegate_proxy_type)handle.Target;
    }
    
    /// <summary>
    /// Returns the property page control that GetColumnsPageControl reports for the host; nothing
    /// is created here.
    /// </summary>
    internal static unsafe BarTender.Managed.LayoutColumnsPropertyPage CreateLayoutColumnsPage(Microsoft.VisualC.MFC.ColumnsPageHost* host)
    {
        return GetColumnsPageControl(host);
    }
    
    internal static unsafe void DestroyRowsPageWindow(Microsoft.VisualC.MFC.RowsPageHost* window)
    {
        DestroyCWnd((CWnd*)window);
    }
    
    /// <summary>
    /// Applies the same slot pattern to the layout rows page proxy.
    /// </summary>
    [global::System.Security.SecuritySafeCritical()]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe RowsProxyHolder* AllocateLayoutRowsProxy(RowsProxyHolder* holder)
    {
        System.IntPtr handlePointer = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(null));
        *((long*)holder) = handlePointer.ToInt64();
        return holder;
    }
    
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecurityCritical()]
    internal static unsafe void FreeLayoutRowsProxy(RowsProxyHolder* holder)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        handle.Free();
        *((long*)holder) = 0;
    }
    
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecurityCritical()]
    internal static unsafe RowsProxyHolder* SetLayoutRowsProxy(RowsProxyHolder* holder, LayoutRowsPage.delegate_proxy_type target)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        handle.Target = target;
        return holder;
    }
    
    [global::System.Security.SecuritySafeCritical()]
    internal static unsafe LayoutRowsPage.delegate_proxy_type GetLayoutRowsProxy(RowsProxyHolder* holder)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        return (LayoutRowsPage.delegate_proxy_type)handle.Target;
    }
    
    [global::System.Security.SecuritySafeCritical()]
    internal static unsafe LayoutRowsPage.delegate_proxy_type ReadLayoutRowsProxy(RowsProxyHolder* holder)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        return (LayoutRowsPage.delegate_proxy_type)handle.Target;
    }
    
    /// <summary>
    /// Returns the rows page control reported for the host, without creating one.
    /// </summary>
    internal static unsafe BarTender.Managed.LayoutRowsPropertyPage CreateLayoutRowsPage(Microsoft.VisualC.MFC.RowsPageHost* host)
    {
        return GetRowsPageControl(host);
    }
    
    /// <summary>
    /// Performs the same native string destruction as ReleaseTemplateSetting, for an SStringW.
    /// </summary>
    internal static unsafe void ReleaseStringW(SStringW* str)
    {
        DestroyNativeString((ATL.NativeStringRef*)str);
    }
    
    /// <summary>
    /// Destroys the decimal through the shared SObject path.
    /// </summary>
    internal static unsafe void ReleaseDecimal(SDecimal* value)
    {
        DestroySObject((SObject*)value);
    }
    
    /// <summary>
    /// Applies the same slot pattern to the data type form proxy.
    /// </summary>
    [global::System.Security.SecuritySafeCritical()]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe DataTypeProxyHolder* AllocateDataTypeFormProxy(DataTypeProxyHolder* holder)
    {
        System.IntPtr handlePointer = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(null));
        *((long*)holder) = handlePointer.ToInt64();
        return holder;
    }
    
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecurityCritical()]
    internal static unsafe void FreeDataTypeFormProxy(DataTypeProxyHolder* holder)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        handle.Free();
        *((long*)holder) = 0;
    }
    
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecurityCritical()]
    internal static unsafe DataTypeProxyHolder* SetDataTypeFormProxy(DataTypeProxyHolder* holder, DataSourceDataTypeForm.delegate_proxy_type target)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        handle.Target = target;
        return holder;
    }
    
    [global::System.Security.SecuritySafeCritical()]
    internal static unsafe DataSourceDataTypeForm.delegate_proxy_type GetDataTypeFormProxy(DataTypeProxyHolder* holder)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        return (DataSourceDataTypeForm.delegate_proxy_type)handle.Target;
    }
    
    [global::System.Security.SecuritySafeCritical()]
    internal static unsafe DataSourceDataTypeForm.delegate_proxy_type ReadDataTypeFormProxy(DataTypeProxyHolder* holder)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        return (DataSourceDataTypeForm.delegate_proxy_type)handle.Target;
    }
    
    /// <summary>
    /// Clears the variant with VariantClear, which releases what it owns and leaves it empty.
    /// </summary>
    internal static unsafe void ClearVariant(_variant_t* variant)
    {
        VariantClear((tagVARIANT*)variant);
    }
    
    /// <summary>
    /// Returns IsEqualGUID's result unchanged, nonzero when the GUIDs are equal.
    /// </summary>
    internal static unsafe int AreGuidsEqual(_GUID* guidOne, _GUID* guidOther)
    {
        return IsEqualGUID(guidOne, guidOther);
    }
    
    /// <summary>
    /// Inverts IsEqualGUID: 0 becomes 1 and any nonzero value becomes 0, so two identical GUIDs
    /// give 0.
    /// </summary>
    internal static unsafe int AreGuidsDifferent(_GUID* guidOne, _GUID* guidOther)
    {
        return IsEqualGUID(guidOne, guidOther) == 0 ? 1 : 0;
    }
    
    /// <summary>
    /// Sets the array size to zero, passing -1 as the second size argument.
    /// </summary>
    internal static unsafe void ClearStringArray(CStringArray* array)
    {
        SetStringArraySize(array, 0, -1);
    }
    
    /// <summary>
    /// Forwards the null-terminated wide path to DeleteFileW and returns its result, which is
    /// nonzero on success.
    /// </summary>
    internal static unsafe int DeleteFile(char* lpFileName)
    {
        return DeleteFileW(lpFileName);
    }
    
    internal static unsafe void DestroyDialogWindow(Microsoft.VisualC.MFC.LayoutPageHost* window)
    {
        DestroyCWnd((CWnd*)window);
    }
    
    /// <summary>
    /// Ignores page and returns false in every case.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsDynamicLayoutEnabled(DynamicLayoutPage* page)
    {
        return false;
    }
    
    /// <summary>
    /// Applies the same slot pattern to the dynamic layout page proxy.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecuritySafeCritical()]
    internal static unsafe DynamicLayoutProxyHolder* AllocateDynamicLayoutProxy(DynamicLayoutProxyHolder* holder)
    {
        System.IntPtr handlePointer = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(null));
        *((long*)holder) = handlePointer.ToInt64();
        return holder;
    }
    
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecurityCritical()]
    internal static unsafe void FreeDynamicLayoutProxy(DynamicLayoutProxyHolder* holder)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        handle.Free();
        *((long*)holder) = 0;
    }
    
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecurityCritical()]
    internal static unsafe DynamicLayoutProxyHolder* SetDynamicLayoutProxy(DynamicLayoutProxyHolder* holder, DynamicLayoutPage.delegate_proxy_type target)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        handle.Target = target;
        return holder;
    }
    
    [global::System.Security.SecuritySafeCritical()]
    internal static unsafe DynamicLayoutPage.delegate_proxy_type GetDynamicLayoutProxy(DynamicLayoutProxyHolder* holder)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        return (DynamicLayoutPage.delegate_proxy_type)handle.Target;
    }
    
    [global::System.Security.SecuritySafeCritical()]
    internal static unsafe DynamicLayoutPage.delegate_proxy_type ReadDynamicLayoutProxy(DynamicLayoutProxyHolder* holder)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        return (DynamicLayoutPage.delegate_proxy_type)handle.Target;
    }
    
    /// <summary>
    /// Returns the layout page control reported for the host, without creating one.
    /// </summary>
    internal static unsafe BarTender.Managed.LayoutPropertyPage CreateLayoutPropertyPage(Microsoft.VisualC.MFC.LayoutPageHost* host)
    {
        return GetLayoutPageControl(host);
    }
    
    /// <summary>
    /// Stores the parent window pointer in the first pointer-sized field of the browser.
    /// </summary>
    internal static unsafe void SetBarcodeBrowserWindow(BarcodeBrowser* browser, CWnd* pParentWnd)
    {
        *((CWnd**)browser) = pParentWnd;
    }
    
    /// <summary>
    /// Returns the bridge pointer unchanged; ReleaseCharacterFilterBridge does nothing with it.
    /// </summary>
    internal static unsafe CharacterFilterTransformFormBridge* ReturnCharacterFilterBridge(CharacterFilterTransformFormBridge* bridge)
    {
        return bridge;
    }
    
    internal static unsafe void ReleaseCharacterFilterBridge(CharacterFilterTransformFormBridge* bridge)
    {
    }
    
    /// <summary>
    /// Frees the character filter form's handle and zeroes the slot.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecurityCritical()]
    internal static unsafe void FreeCharacterFilterHandle(CharacterFilterHolder* holder)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        handle.Free();
        *((long*)holder) = 0;
    }
    
    /// <summary>
    /// Returns the handle target cast to CharacterFilterTransformForm.
    /// </summary>
    [global::System.Security.SecuritySafeCritical()]
    internal static unsafe Seagull.Transforms.Configuration.CharacterFilterTransformForm GetCharacterFilterForm(CharacterFilterHolder* holder)
    {
        System.IntPtr handlePointer = new System.IntPtr(*((long*)holder));
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        return (Seagull.Transforms.Configuration.CharacterFilterTransformForm)handle.Target;
    }
    
    /// <summary>
    /// Returns the browser unchanged; the paired release does nothing.
    /// </summary>
    internal static unsafe ClipArtBrowser* ReturnClipArtBrowser(ClipArtBrowser* browser)
    {
        return browser;
    }
    
    internal static unsafe void ReleaseClipArtBrowser(ClipArtBrowser* browser)
    {
    }
    
    /// <summary>
    /// Copies the null-terminated wide string into a managed string and gives the same path to both
    /// help utilities, first through InitializeHelpPath and then through the HelpPath property.
    /// </summary>
    internal static unsafe void SetHelpPath(char* helpPath)
    {
        string path = new string(helpPath);
        BarTender.Managed.HelpUtility.InitializeHelpPath(path);
        Seagull.Framework.Utility.HelpUtility.HelpPath = path;
    }
    
    internal static void InitializeUiCulture()
    {
        // The culture is updated first, so it takes effect even if the next step fails.
        Seagull.Framework.Utility.CultureSupport.UpdateCurrentUICulture();
        try
        {
            // SetCompatibleTextRenderingDefault throws once a window has been created in the
            // application, so its exception is swallowed and the existing rendering default stays.
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
        }
        catch (Exception)
        {
        }
    }
    
    /// <summary>
    /// Returns a new WindowsIdentity for the current token; the object is disposable and the caller
    /// owns it.
    /// </summary>
    internal static WindowsIdentity GetCurrentIdentity()
    {
        return WindowsIdentity.GetCurrent();
    }
    
    /// <summary>
    /// Passes the printer name pointer and the spooler id straight to JobEventsMonitor.Initialize.
    /// </summary>
    internal static unsafe void InitializeJobEvents(char* printerName, uint spoolerId)
    {
        JobEventsMonitor.Initialize(printerName, spoolerId);
    }
    
    internal static void ResetJobEvents()
    {
        JobEventsMonitor.Reset();
    }
    
    /// <summary>
    /// This and the two queries that follow return the matching JobEventsMonitor state as a
    /// one-byte bool for native callers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsJobEventsInitialized()
    {
        return JobEventsMonitor.IsInitialized();
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool WasJobEventsInitialized()
    {
        return JobEventsMonitor.WasInitialized();
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsJobEventsCompleted()
    {
        return JobEventsMonitor.IsCompleted();
    }
    
    /// <summary>
    /// Returns the raw OS handle of the completed event through DangerousGetHandle, which adds no
    /// reference. The pointer is therefore valid only while JobEventsMonitor keeps that wait handle
    /// open, and the caller must not close it.
    /// </summary>
    internal static unsafe void* GetCompletedEventHandle()
    {
        System.IntPtr eventHandle = JobEventsMonitor.CompletedEvent.SafeWaitHandle.DangerousGetHandle();
        return eventHandle.ToPointer();
    }
}
