/*
 * Provides native-facing helpers for a dropdown record picker prompt control, several property
 * pages and dialogs, table cell line widths, and the global data store. The picker methods mostly
 * pass work to base-class routines or return fixed settings, while ReadVersionedRecord picks its
 * read path from a stored version number. Several slot types keep a GCHandle as a 64-bit value in
 * native memory so unmanaged structures can hold managed objects; a slot needs its Alloc call
 * before Set or Get, and its Free call once afterwards. The global data wrappers check native
 * string arguments, turn them into managed strings and call the GlobalDataClient singleton, most
 * of them first refreshing the shared static hbp from LastAccessResult and returning early on
 * anything but Success.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

using ATL;

using Microsoft.VisualC.MFC;

using Seagull.Forms.Controls;

using BarTender.Managed;
using BarTender.Managed.GlobalData;

internal partial class Module1
{
/// <summary>
/// Reads the picker's persisted state: the PromptEntryControlData base part goes first, then a
/// version value read from the archive decides which calls follow. For example, version 120000 runs
/// zjk then aecf, version 100000 runs zjj then aecf, and version 80000 runs only zjj.
/// </summary>
internal static unsafe void ReadVersionedRecord( DropdownRecordPickerControlData * self, SArchive * ar ) 
{
  afvy( (PromptEntryControlData *) self, ar );
  uint version = aecg( ar );
  // Versions at or above 111046 take the zjk path; every lower version, including those below
  // 87803, takes zjj.
  if ( version >= 111046 ) 
  {
    zjk(self, ar);
  }
  else 
  {
    zjj(self, ar);
  }
  // The aecf call happens only for version 87803 or later, so records below that version finish
  // after zjj.
  if ( version >= 87803 ) 
  {
    aecf( ar );
    return;
  }
}

/// <summary>
/// Returns false whenever afdd grants the DatafileReadOnly feature for uint.MaxValue (4294967295u),
/// whatever the base flag says; otherwise returns the base afvp result.
/// </summary>
[return: MarshalAs( UnmanagedType.U1 )]
internal static unsafe bool IsRestrictedByTrial( DropdownRecordPickerControlData * self ) 
{
  // The base value is fetched before the feature test, so afvp runs on every call, even when its
  // result is discarded.
  bool bRO = afvp((PromptEntryControlData *) self);
  bool result;
  if (afdd(TrialFeaturesManager.FeatureId.DatafileReadOnly, 4294967295u)) 
  {
    result = false;
  }
  else 
  {
    result = bRO;
  }
  return result;
}

/// <summary>
/// Opposite bias to IsRestrictedByTrial: when afdd grants DatafileReadOnly for the tested edition
/// the answer is true without asking the base class; otherwise the base afvo decides for that same
/// edition.
/// </summary>
[return: MarshalAs( UnmanagedType.U1 )]
internal static unsafe bool IsEnabledForEdition( DropdownRecordPickerControlData * self, uint nTestEdition ) 
{
  bool result;
  if (afdd(TrialFeaturesManager.FeatureId.DatafileReadOnly, nTestEdition)) 
  {
    result = true;
  }
  else 
  {
    result = afvo((PromptEntryControlData *) self, nTestEdition);
  }
  return result;
}

/// <summary>
/// Applies the ObjectData base display properties first, then adds the setting 33231 only when afvm
/// reports true for the properties; otherwise the base settings are left as they are.
/// </summary>
internal static unsafe void ApplyDisplayProperties( DropdownRecordPickerControlData * self, ObjectDisplayProperties * displayProperties ) 
{
  afvn( (ObjectData *) self, displayProperties );
  if ( !afvm( displayProperties ) ) 
  {
    return;
  }
  afvl( displayProperties, 33231 );
}

/// <summary>
/// Does nothing; the parent window argument is ignored.
/// </summary>
internal static unsafe void InitializeParentWindow( DropdownRecordPickerControlData * self, CWnd * pParent ) 
{
}

/// <summary>
/// Fixed settings follow: each getter ignores self and returns a constant, so changing a value here
/// changes it for every picker instance.
/// </summary>
internal static unsafe int GetMaxItemLength( DropdownRecordPickerControlData * self ) 
{
  return 64;
}

[return: MarshalAs( UnmanagedType.U1 )]
internal static unsafe bool CanCopyRecord( DropdownRecordPickerControlData * self ) 
{
  return true;
}

[return: MarshalAs( UnmanagedType.U1 )]
internal static unsafe bool CanPasteRecord( DropdownRecordPickerControlData * self ) 
{
  return true;
}

internal static unsafe int GetColumnCount( DropdownRecordPickerControlData * self ) 
{
  return 3;
}

[return: MarshalAs( UnmanagedType.U1 )]
internal static unsafe bool IsSortable( DropdownRecordPickerControlData * self ) 
{
  return true;
}

internal static unsafe int GetHelpTopicId( DropdownRecordPickerControlData * self ) 
{
  return 5823;
}

internal static unsafe int GetIconResourceId( DropdownRecordPickerControlData * self ) 
{
  return 1031;
}

internal static unsafe int GetTooltipResourceId( DropdownRecordPickerControlData * self ) 
{
  return 16049;
}

[return: MarshalAs( UnmanagedType.U1 )]
internal static unsafe bool AllowsEmptyValue( DropdownRecordPickerControlData * self ) 
{
  return true;
}

[return: MarshalAs( UnmanagedType.U1 )]
internal static unsafe bool ShowsBorder( DropdownRecordPickerControlData * self ) 
{
  return true;
}

/// <summary>
/// Returns 2 whatever bCheckLock is; the flag is ignored.
/// </summary>
internal static unsafe int GetLockCheckResult( DropdownRecordPickerControlData * self, [MarshalAs( UnmanagedType.U1 )] bool bCheckLock ) 
{
  return 2;
}

internal static unsafe int GetStringResourceId( DropdownRecordPickerControlData * self ) 
{
  return 88724;
}

/// <summary>
/// The picker can be resized in width only.
/// </summary>
internal static unsafe ObjectData.SizeSupport GetSizeSupport( DropdownRecordPickerControlData * self ) 
{
  return ObjectData.SizeSupport.WidthOnly;
}

/// <summary>
/// 257u is 0x101, so bits 0 and 8 are set.
/// </summary>
internal static unsafe uint GetFlags( DropdownRecordPickerControlData * self ) 
{
  return 257u;
}

[return: MarshalAs( UnmanagedType.U1 )]
internal static unsafe bool IsReadOnlyDefault( DropdownRecordPickerControlData * self ) 
{
  return false;
}

[return: MarshalAs( UnmanagedType.U1 )]
internal static unsafe bool IsVisibleInList( DropdownRecordPickerControlData * self ) 
{
  return true;
}

[return: MarshalAs( UnmanagedType.U1 )]
internal static unsafe bool HasDropdownButton( DropdownRecordPickerControlData * self ) 
{
  return true;
}

[return: MarshalAs( UnmanagedType.U1 )]
internal static unsafe bool IsAutoSizing( DropdownRecordPickerControlData * self ) 
{
  return true;
}

[return: MarshalAs( UnmanagedType.U1 )]
internal static unsafe bool IsEnabledByDefault( DropdownRecordPickerControlData * self ) 
{
  return true;
}

/// <summary>
/// Casts the wrapper to CWnd and hands it to aeln; ReleaseDialogWindow and ReleaseOwnerWindow do
/// the same for their own wrapper types.
/// </summary>
internal static unsafe void ReleaseWindow( MfcWindowOne * self ) 
{
  aeln( (CWnd *) self );
}

/// <summary>
/// Does nothing for this page.
/// </summary>
internal static unsafe void OnPageInit( DropdownRecordPickerPage * self ) 
{
}

/// <summary>
/// Allocates a GCHandle with no target and stores its numeric value in the first 8 bytes of the
/// slot; SetHandleTarget fills in the object later. The slot must later be passed to FreeHandle
/// once, or the handle stays allocated.
/// </summary>
[SecuritySafeCritical]
[DebuggerStepThrough]
internal static unsafe GcHandleSlot2 * AllocHandle( GcHandleSlot2 * self ) 
{
  IntPtr handlePointer = (IntPtr) GCHandle.Alloc( null );
  *((long *) self) = handlePointer.ToInt64();
  return self;
}

/// <summary>
/// Rebuilds the GCHandle from the stored 64-bit value, frees it, then writes zero so the slot holds
/// no stale handle value; a zeroed slot can't be turned back into a GCHandle until AllocHandle runs
/// again.
/// </summary>
[DebuggerStepThrough]
[SecurityCritical]
internal static unsafe void FreeHandle( GcHandleSlot2 * self ) 
{
  IntPtr handlePointer = new IntPtr( *((long *) self) );
  GCHandle handle = (GCHandle) handlePointer;
  handle.Free();
  *((long *) self) = 0L;
}

/// <summary>
/// Replaces the target of the handle already stored in the slot, keeping the slot's value
/// unchanged, and returns the slot so calls can be chained.
/// </summary>
[SecurityCritical]
[DebuggerStepThrough]
internal static unsafe GcHandleSlot2 * SetHandleTarget( GcHandleSlot2 * self, DropdownRecordPickerPage.delegate_proxy_type target ) 
{
  IntPtr handlePointer = new IntPtr( *((long *) self) );
  GCHandle handle = (GCHandle) handlePointer;
  handle.Target = target;
  return self;
}

/// <summary>
/// Casts the handle's target to the page's delegate proxy type; a null target gives null, and an
/// object of another type makes the cast throw InvalidCastException.
/// </summary>
[SecuritySafeCritical]
internal static unsafe DropdownRecordPickerPage.delegate_proxy_type GetHandleTarget( GcHandleSlot2 * self ) 
{
  IntPtr handlePointer = new IntPtr( *((long *) self) );
  GCHandle handle = (GCHandle) handlePointer;
  return (DropdownRecordPickerPage.delegate_proxy_type) handle.Target;
}

/// <summary>
/// Same steps and result as GetHandleTarget.
/// </summary>
[SecuritySafeCritical]
internal static unsafe DropdownRecordPickerPage.delegate_proxy_type ReadHandleTarget( GcHandleSlot2 * self ) 
{
  IntPtr handlePointer = new IntPtr( *((long *) self) );
  GCHandle handle = (GCHandle) handlePointer;
  return (DropdownRecordPickerPage.delegate_proxy_type) handle.Target;
}

internal static unsafe void ReleaseDialogWindow( MfcWindowTwo * self ) 
{
  aeln( (CWnd *) self );
}

/// <summary>
/// Merges one item's setting into a tri-state check box over a multi-item selection. An Unknown
/// state always gives Indeterminate and a Mixed state forces Indeterminate. Otherwise a
/// currentButtonState of -1 marks the first item, which takes the new setting directly, and later
/// items keep the state only while they agree. For example, Checked followed by newSetting false
/// gives Indeterminate.
/// </summary>
internal static unsafe CheckState ComputeTriStateCheck( ErrorHandlingPage * self, CheckState currentButtonState, [MarshalAs( UnmanagedType.U1 )] bool newSetting, ErrorActionsSupplementary.ErrorActionsStateEnum state ) 
{
  byte stateKnown;
  if (state == ErrorActionsSupplementary.ErrorActionsStateEnum.Unknown) 
  {
    stateKnown = 0;
  }
  else 
  {
    stateKnown = 1;
  }
  if (stateKnown == 0) 
  {
    return CheckState.Indeterminate;
  }
  if (state == ErrorActionsSupplementary.ErrorActionsStateEnum.Mixed) 
  {
    currentButtonState = CheckState.Indeterminate;
  }
  else 
  {
    // -1 is outside the CheckState values and is used here as a "nothing merged yet" marker.
    if (currentButtonState == (CheckState) (-1)) 
    {
      CheckState newState;
      if (!newSetting) 
      {
        newState = CheckState.Unchecked;
      }
      else 
      {
        newState = CheckState.Checked;
      }
      currentButtonState = newState;
    }
    else 
    {
      CheckState newState;
      if (!newSetting) 
      {
        newState = CheckState.Unchecked;
      }
      else 
      {
        newState = CheckState.Checked;
      }
      CheckState mergedState;
      // Once Indeterminate, the state stays so, because no boolean setting maps to Indeterminate.
      if (currentButtonState == newState) 
      {
        mergedState = currentButtonState;
      }
      else 
      {
        mergedState = CheckState.Indeterminate;
      }
      currentButtonState = mergedState;
    }
  }
  return currentButtonState;
}

/// <summary>
/// Works like AllocHandle: the handle starts with no target and its value fills the slot's first 8
/// bytes.
/// </summary>
[SecuritySafeCritical]
[DebuggerStepThrough]
internal static unsafe CallbackHandleSlot * AllocCallbackHandle( CallbackHandleSlot * self ) 
{
  IntPtr handlePointer = (IntPtr) GCHandle.Alloc( null );
  *((long *) self) = handlePointer.ToInt64();
  return self;
}

/// <summary>
/// Frees the handle and zeroes the slot; the slot has to be reallocated before it is used again.
/// </summary>
[DebuggerStepThrough]
[SecurityCritical]
internal static unsafe void FreeCallbackHandle( CallbackHandleSlot * self ) 
{
  IntPtr handlePointer = new IntPtr( *((long *) self) );
  GCHandle handle = (GCHandle) handlePointer;
  handle.Free();
  *((long *) self) = 0L;
}

/// <summary>
/// Points the existing handle at the error handling page's delegate proxy and returns the slot.
/// </summary>
[SecurityCritical]
[DebuggerStepThrough]
internal static unsafe CallbackHandleSlot * SetCallbackTarget( CallbackHandleSlot * self, ErrorHandlingPage.delegate_proxy_type target ) 
{
  IntPtr handlePointer = new IntPtr( *((long *) self) );
  GCHandle handle = (GCHandle) handlePointer;
  handle.Target = target;
  return self;
}

/// <summary>
/// Casts the handle's target to ErrorHandlingPage's delegate proxy type; ReadCallbackTarget below
/// does exactly the same.
/// </summary>
[SecuritySafeCritical]
internal static unsafe ErrorHandlingPage.delegate_proxy_type GetCallbackTarget( CallbackHandleSlot * self ) 
{
  IntPtr handlePointer = new IntPtr( *((long *) self) );
  GCHandle handle = (GCHandle) handlePointer;
  return (ErrorHandlingPage.delegate_proxy_type) handle.Target;
}

[SecuritySafeCritical]
internal static unsafe ErrorHandlingPage.delegate_proxy_type ReadCallbackTarget( CallbackHandleSlot * self ) 
{
  IntPtr handlePointer = new IntPtr( *((long *) self) );
  GCHandle handle = (GCHandle) handlePointer;
  return (ErrorHandlingPage.delegate_proxy_type) handle.Target;
}

/// <summary>
/// Returns whatever zoc gives for the wrapper.
/// </summary>
internal static unsafe ErrorHandlingPropertyPage GetErrorPropertyPage( MfcWindowTwo * self ) 
{
  return zoc( self );
}

/// <summary>
/// No data exchange is done for this page; pDX is ignored.
/// </summary>
internal static unsafe void DoFormatDataExchange( FormatOptionsMetadataPage * self, CDataExchange * pDX ) 
{
}

/// <summary>
/// Rejects the call with InvalidParameter when aedp reports true for the folder name; otherwise
/// copies the native characters into a managed string and passes the call on. Unlike the rename and
/// move wrappers, it skips the LastAccessResult check.
/// </summary>
internal static unsafe EGlobalDataResult DeleteFolderAndContents( NativeStringRef * folderName, [MarshalAs( UnmanagedType.U1 )] bool waitForRefresh ) 
{
  byte valid;
  if (!aedp( (NativeCharBuffer *) folderName )) 
  {
    valid = 1;
  }
  else 
  {
    valid = 0;
  }
  if (valid == 0) 
  {
    return EGlobalDataResult.InvalidParameter;
  }
  // new string(char*) copies characters up to the first null, so the managed copy is independent
  // of the native buffer.
  return GlobalDataClient.Instance.DeleteFolderAndContents( new string( aedi( (NativeCharBuffer *) folderName ) ), waitForRefresh );
}

/// <summary>
/// Passes true to IsDatastoreAvailable; the same call is used below to probe the store when the
/// cached access result is Unknown.
/// </summary>
internal static EGlobalDataResult QueryDatastoreStatus() 
{
  return GlobalDataClient.Instance.IsDatastoreAvailable( true );
}

[return: MarshalAs( UnmanagedType.U1 )]
internal static bool WaitForCacheResume() 
{
  return GlobalDataClient.Instance.WaitForCacheManagerResume();
}

internal static int GetFieldCount() 
{
  return GlobalDataClient.Instance.FieldCount;
}

/// <summary>
/// Both names must pass the aedp test, and aepy for the pair must be nonzero; otherwise
/// InvalidParameter is returned before the data store is touched.
/// </summary>
internal static unsafe EGlobalDataResult RenameDataReference( NativeStringRef * oldName, NativeStringRef * newName ) 
{
  byte valid;
  byte namesDiffer;
  if (!aedp((NativeCharBuffer *) oldName) && !aedp((NativeCharBuffer *) newName)) 
  {
    if (aepy(oldName, aedi((NativeCharBuffer *) newName)) == 0) 
    {
      namesDiffer = 0;
    }
    else 
    {
      namesDiffer = 1;
    }
    if (namesDiffer != 0) 
    {
      valid = 1;
    }
    else 
    {
      valid = 0;
    }
  }
  else 
  {
    valid = 0;
  }
  if (valid == 0) 
  {
    return EGlobalDataResult.InvalidParameter;
  }
  // Access check shared by most wrappers below: the cached result goes into static hbp. If it is
  // Unknown, the store is probed and the result read again from the same instance. Any value other
  // than Success is returned to the caller unchanged, and the operation is skipped.
  GlobalDataClient instance = GlobalDataClient.Instance;
  hbp = instance.LastAccessResult;
  if (hbp == EGlobalDataResult.Unknown) 
  {
    GlobalDataClient.Instance.IsDatastoreAvailable( true );
  }
  hbp = instance.LastAccessResult;
  if (hbp != EGlobalDataResult.Success) 
  {
    return hbp;
  }
  return GlobalDataClient.Instance.RenameReference( new string( aedi( (NativeCharBuffer *) oldName ) ), new string( aedi( (NativeCharBuffer *) newName ) ) );
}

/// <summary>
/// Only the document name is checked; the native list of fields in use is converted by ynh after
/// the access check passes and goes to RemoveDeadReferences with the name.
/// </summary>
internal static unsafe EGlobalDataResult RemoveUnusedReferences( NativeStringRef * documentName, CStringList * fieldsInUse ) 
{
  if (aedp( (NativeCharBuffer *) documentName ) ) 
  {
    return EGlobalDataResult.InvalidParameter;
  }
  GlobalDataClient instance = GlobalDataClient.Instance;
  hbp = instance.LastAccessResult;
  if (hbp == EGlobalDataResult.Unknown) 
  {
    GlobalDataClient.Instance.IsDatastoreAvailable( true );
  }
  hbp = instance.LastAccessResult;
  if (hbp != EGlobalDataResult.Success) 
  {
    return hbp;
  }
  string name = new string( aedi( (NativeCharBuffer *) documentName ) );
  var fieldList = ynh( fieldsInUse );
  return GlobalDataClient.Instance.RemoveDeadReferences( name, fieldList );
}

/// <summary>
/// Has no arguments to check, so only the access check guards the call that removes every
/// reference.
/// </summary>
internal static EGlobalDataResult RemoveAllDataReferences() 
{
  GlobalDataClient instance = GlobalDataClient.Instance;
  hbp = instance.LastAccessResult;
  if (hbp == EGlobalDataResult.Unknown) 
  {
    GlobalDataClient.Instance.IsDatastoreAvailable( true );
  }
  hbp = instance.LastAccessResult;
  if (hbp != EGlobalDataResult.Success) 
  {
    return hbp;
  }
  return GlobalDataClient.Instance.RemoveAllReferences();
}

/// <summary>
/// Checks only the path name, with no access check, before asking the client to create the path.
/// </summary>
internal static unsafe EGlobalDataResult CreateDataPath( NativeStringRef * pathName ) 
{
  if (aedp( (NativeCharBuffer *) pathName ) ) 
  {
    return EGlobalDataResult.InvalidParameter;
  }
  return GlobalDataClient.Instance.CreatePath( new string( aedi( (NativeCharBuffer *) pathName ) ) );
}

/// <summary>
/// The folder name must pass the aedp test, and at least one of the two paths must pass too. For
/// example, a passing oldPath with a failing newPath is accepted, while both paths failing gives
/// InvalidParameter.
/// </summary>
internal static unsafe EGlobalDataResult MoveDataFolder( NativeStringRef * oldPath, NativeStringRef * newPath, NativeStringRef * folderName ) 
{
  byte valid;
  if (!aedp( (NativeCharBuffer *) folderName ) && (!aedp( (NativeCharBuffer *) oldPath ) || !aedp( (NativeCharBuffer *) newPath ))) 
  {
    valid = 1;
  }
  else 
  {
    valid = 0;
  }
  if (valid == 0) 
  {
    return EGlobalDataResult.InvalidParameter;
  }
  GlobalDataClient instance = GlobalDataClient.Instance;
  hbp = instance.LastAccessResult;
  if (hbp == EGlobalDataResult.Unknown) 
  {
    GlobalDataClient.Instance.IsDatastoreAvailable( true );
  }
  hbp = instance.LastAccessResult;
  if (hbp != EGlobalDataResult.Success) 
  {
    return hbp;
  }
  // All three strings are converted, including a path that failed the aedp test, so MoveFolder
  // receives it as it is.
  return GlobalDataClient.Instance.MoveFolder( new string( aedi( (NativeCharBuffer *) oldPath ) ), new string( aedi( (NativeCharBuffer *) newPath ) ), new string( aedi( (NativeCharBuffer *) folderName ) ) );
}

/// <summary>
/// The full path and the new folder name must both pass the aedp test before the access check and
/// RenameFolder run.
/// </summary>
internal static unsafe EGlobalDataResult RenameDataFolder( NativeStringRef * fullPathToFolder, NativeStringRef * newFolderName ) 
{
  byte valid;
  if (!aedp( (NativeCharBuffer *) fullPathToFolder )) 
  {
    if (!aedp( (NativeCharBuffer *) newFolderName )) 
    {
      valid = 1;
    }
    else 
    {
      valid = 0;
    }
  }
  else 
  {
    valid = 0;
  }
  if (valid == 0) 
  {
    return EGlobalDataResult.InvalidParameter;
  }
  GlobalDataClient instance = GlobalDataClient.Instance;
  hbp = instance.LastAccessResult;
  if (hbp == EGlobalDataResult.Unknown) 
  {
    GlobalDataClient.Instance.IsDatastoreAvailable( true );
  }
  hbp = instance.LastAccessResult;
  if (hbp != EGlobalDataResult.Success) 
  {
    return hbp;
  }
  return GlobalDataClient.Instance.RenameFolder( new string( aedi( (NativeCharBuffer *) fullPathToFolder ) ), new string( aedi( (NativeCharBuffer *) newFolderName ) ) );
}

internal static int GetFolderCount() 
{
  return GlobalDataClient.Instance.FolderCount;
}

/// <summary>
/// Reports existence as a bool. A name failing the aedp test gives false, and when testAccess is
/// set any access result other than Success also gives false instead of an error code.
/// </summary>
[return: MarshalAs( UnmanagedType.U1 )]
internal static unsafe bool DataFieldExists( NativeStringRef * name, [MarshalAs( UnmanagedType.U1 )] bool testAccess ) 
{
  byte valid;
  if (!aedp( (NativeCharBuffer *) name )) 
  {
    valid = 1;
  }
  else 
  {
    valid = 0;
  }
  if (valid == 0) 
  {
    return false;
  }
  if (testAccess) 
  {
    GlobalDataClient instance = GlobalDataClient.Instance;
    hbp = instance.LastAccessResult;
    if (hbp == EGlobalDataResult.Unknown) 
    {
      GlobalDataClient.Instance.IsDatastoreAvailable( true );
    }
    hbp = instance.LastAccessResult;
    if (hbp != EGlobalDataResult.Success) 
    {
      return false;
    }
  }
  return GlobalDataClient.Instance.FieldExists( new string( aedi( (NativeCharBuffer *) name ) ) );
}

/// <summary>
/// Turns the unmanaged function pointer in hil into a DelegateRefreshGlobalDataFieldCacheNotify and
/// installs it as OnCacheRefreshed before StartWorker, so the callback is set before the worker
/// runs.
/// </summary>
internal static unsafe void StartCacheRefreshWorker() 
{
  IntPtr callbackPointer = new IntPtr( hil );
  Delegate delegateObject = Marshal.GetDelegateForFunctionPointer( callbackPointer, typeof( DelegateRefreshGlobalDataFieldCacheNotify ) );
  GlobalDataClient instance = GlobalDataClient.Instance;
  instance.OnCacheRefreshed = (DelegateRefreshGlobalDataFieldCacheNotify) delegateObject;
  instance.StartWorker();
}

/// <summary>
/// Stops the worker started by StartCacheRefreshWorker; the callback installed there is left
/// assigned.
/// </summary>
internal static void StopCacheRefreshWorker() 
{
  GlobalDataClient.Instance.StopWorker();
}

/// <summary>
/// Sets the client's suspension flag; ResumeClientUpdates clears it, and nothing here counts nested
/// calls.
/// </summary>
internal static void SuspendClientUpdates() 
{
  GlobalDataClient.Instance.IsClientUpdateSuspended = true;
}

internal static void ResumeClientUpdates() 
{
  GlobalDataClient.Instance.IsClientUpdateSuspended = false;
}

/// <summary>
/// Passes the field name and error to zqu with the fixed arguments 2648u, 0L and true, returning
/// zqu's result.
/// </summary>
internal static unsafe int GetFieldErrorCode( NativeStringRef * globalDataFieldName, EGlobalDataResult error ) 
{
  return zqu( 2648u, 0L, globalDataFieldName, error, true );
}

/// <summary>
/// Maps a result code to a string resource id by adding 45 to its integer value. For example, code
/// -45 gives offset 0, which is 16558, or 16537 when useRepositoryMessage is set. Offsets 32, 33
/// and 42 ignore the flag, the other listed offsets pick by the flag, and every other code falls
/// back to 7378 or 2046.
/// </summary>
internal static uint GetErrorMessageId( EGlobalDataResult errorCode, [MarshalAs( UnmanagedType.U1 )] bool useRepositoryMessage ) 
{
  int offset = (int) errorCode + 45;
  if (offset == 32) 
  {
    return 16553;
  }
  if (offset == 33) 
  {
    return 16554;
  }
  if (offset == 42) 
  {
    return 16548;
  }
  if (offset == 0) 
  {
    uint messageId;
    if (!useRepositoryMessage) 
    {
      messageId = 16558;
    }
    else 
    {
      messageId = 16537;
    }
    return messageId;
  }
  // Offsets 2 and 44 share 16534 when the flag is off and differ only when it is on.
  if (offset == 2) 
  {
    uint messageId;
    if (!useRepositoryMessage) 
    {
      messageId = 16534;
    }
    else 
    {
      messageId = 16539;
    }
    return messageId;
  }
  if (offset == 36) 
  {
    uint messageId;
    if (!useRepositoryMessage) 
    {
      messageId = 16547;
    }
    else 
    {
      messageId = 2044;
    }
    return messageId;
  }
  if (offset == 43) 
  {
    uint messageId;
    if (!useRepositoryMessage) 
    {
      messageId = 16549;
    }
    else 
    {
      messageId = 2043;
    }
    return messageId;
  }
  if (offset == 44) 
  {
    uint messageId;
    if (!useRepositoryMessage) 
    {
      messageId = 16534;
    }
    else 
    {
      messageId = 16533;
    }
    return messageId;
  }
  uint fallbackMessageId;
  if (!useRepositoryMessage) 
  {
    fallbackMessageId = 7378;
  }
  else 
  {
    fallbackMessageId = 2046;
  }
  return fallbackMessageId;
}

/// <summary>
/// Polls the static hbq flag, sleeping sleepTime between checks, for at most retries sleeps. With
/// retries of 0 or less it returns false without reading hbq. If hbq is already set it returns true
/// at once. With retries 3 and hbq never set, it sleeps three times and returns false.
/// </summary>
[return: MarshalAs( UnmanagedType.U1 )]
internal static bool WaitUntilReady( int retries, uint sleepTime ) 
{
  int iterations = 0;
  if (0 < retries) 
  {
    while (!hbq) 
    {
      Sleep( sleepTime );
      if (++iterations >= retries) 
      {
        return false;
      }
    }
    return true;
  }
  return false;
}

/// <summary>
/// Runs the access check on its own and returns the resulting code, leaving it in hbp as well.
/// </summary>
internal static EGlobalDataResult GetLastAccessResult() 
{
  GlobalDataClient instance = GlobalDataClient.Instance;
  hbp = instance.LastAccessResult;
  if (hbp == EGlobalDataResult.Unknown) 
  {
    GlobalDataClient.Instance.IsDatastoreAvailable( true );
  }
  hbp = instance.LastAccessResult;
  return hbp;
}

[return: MarshalAs( UnmanagedType.U1 )]
internal static bool TestAndSetConnectionNotify() 
{
  return GlobalDataClient.Instance.TestAndSetConnectionChangeNotify();
}

internal static EGlobalDataResult IsSupportedByDatabaseVersion() 
{
  return GlobalDataClient.Instance.IsSupportedByCurrentDatabaseVersion();
}

/// <summary>
/// The reserved argument is ignored; only ykd is called.
/// </summary>
internal static unsafe void ReleaseKeyState( RecordBlock40A * self, int reserved ) 
{
  ykd( self );
}

/// <summary>
/// Writes the current time from _time64, in seconds since 1970 UTC, into the first 8 bytes of the
/// CTime and returns it.
/// </summary>
internal static unsafe CTime * SetCurrentTime( CTime * self ) 
{
  *((long *) self) = _time64( 0L );
  return self;
}

internal static unsafe AFX_MSGMAP * GetGlobalDataMessageMap( GlobalDataFieldPage * self ) 
{
  return zsa();
}

internal static unsafe AFX_MSGMAP * GetImageCaptureMessageMap( ImageCapturePage * self ) 
{
  return zsp();
}

/// <summary>
/// Same pattern as the other slots, here holding ImageCaptureSettings; allocation leaves the target
/// empty.
/// </summary>
[SecuritySafeCritical]
[DebuggerStepThrough]
internal static unsafe SettingsHandleSlot * AllocSettingsHandle( SettingsHandleSlot * self ) 
{
  IntPtr handlePointer = (IntPtr) GCHandle.Alloc( null );
  *((long *) self) = handlePointer.ToInt64();
  return self;
}

/// <summary>
/// Frees the settings handle and zeroes the slot, so it must be allocated again before reuse.
/// </summary>
[SecurityCritical]
[DebuggerStepThrough]
internal static unsafe void FreeSettingsHandle( SettingsHandleSlot * self ) 
{
  IntPtr handlePointer = new IntPtr( *((long *) self) );
  GCHandle handle = (GCHandle) handlePointer;
  handle.Free();
  *((long *) self) = 0L;
}

/// <summary>
/// Keeps the settings object reachable through the handle until it is replaced or the handle is
/// freed.
/// </summary>
[SecurityCritical]
[DebuggerStepThrough]
internal static unsafe SettingsHandleSlot * SetSettingsTarget( SettingsHandleSlot * self, ImageCaptureSettings target ) 
{
  IntPtr handlePointer = new IntPtr( *((long *) self) );
  GCHandle handle = (GCHandle) handlePointer;
  handle.Target = target;
  return self;
}

[SecuritySafeCritical]
internal static unsafe ImageCaptureSettings GetSettingsTarget( SettingsHandleSlot * self ) 
{
  IntPtr handlePointer = new IntPtr( *((long *) self) );
  GCHandle handle = (GCHandle) handlePointer;
  return (ImageCaptureSettings) handle.Target;
}

internal static unsafe AFX_MSGMAP * GetRevisionLogMessageMap( LabelFormatRevisionLogDialog * self ) 
{
  return ztt();
}

internal static unsafe void ReleaseOwnerWindow( MfcWindowThree * self ) 
{
  aeln( (CWnd *) self );
}

/// <summary>
/// The BSTR pointer sits in the first 8 bytes of the CComBSTR and is returned without copying.
/// </summary>
internal static unsafe char * GetBstrPointer( CComBSTR * self ) 
{
  return (char *) (*((long *) self));
}

/// <summary>
/// lstrlenW counts characters up to the terminating null, and that count is passed to zvo with the
/// source pointer.
/// </summary>
internal static unsafe int AssignBstrFromString( CComBSTR * self, char * lpsz ) 
{
  int length = lstrlenW( lpsz );
  return zvo( self, lpsz, length );
}

/// <summary>
/// Frees the stored BSTR through SysFreeString; the pointer field itself is not cleared here.
/// </summary>
internal static unsafe void FreeBstr( CComBSTR * self ) 
{
  SysFreeString( (char *) (*((long *) self)) );
}

/// <summary>
/// Returns half the width of the horizontal line at a cell corner. Exactly one of the lines above
/// and below must exist, and exactly one of the two vertical lines must exist; otherwise it returns
/// 0. Integer division rounds down, so a width of 3 gives 1.
/// </summary>
internal static unsafe int GetCellBorderWidth( TableView * self, int row, int column ) 
{
  LineStyleData* horizontalBefore = zxj( self, row - 1, column );
  LineStyleData* verticalAt = zxd( self, row, column );
  LineStyleData* horizontalAt = zxj( self, row, column );
  LineStyleData* verticalBefore = zxd( self, row, column - 1 );
  if ((horizontalBefore != null) == (horizontalAt != null)) 
  {
    return 0;
  }
  if ((verticalAt != null) == (verticalBefore != null)) 
  {
    return 0;
  }
  if (horizontalBefore != null) 
  {
    return ageo( horizontalBefore ) / 2;
  }
  if (horizontalAt != null) 
  {
    return ageo( horizontalAt ) / 2;
  }
  return 0;
}

/// <summary>
/// Mirror of GetCellBorderWidth using the same exclusivity tests, but the half-width comes from the
/// vertical line; a width of 5 gives 2.
/// </summary>
internal static unsafe int GetCellSeparatorWidth( TableView * self, int row, int column ) 
{
  LineStyleData* horizontalBefore = zxj( self, row - 1, column );
  LineStyleData* verticalAt = zxd( self, row, column );
  LineStyleData* horizontalAt = zxj( self, row, column );
  LineStyleData* verticalBefore = zxd( self, row, column - 1 );
  if ((horizontalBefore != null) == (horizontalAt != null)) 
  {
    return 0;
  }
  if ((verticalAt != null) == (verticalBefore != null)) 
  {
    return 0;
  }
  // Same exclusivity rule as the border width, but this measures the vertical line; when
  // verticalAt is null the exclusive check guarantees verticalBefore is not null.
  if (verticalAt != null ) 
  {
    return ageo( verticalAt ) / 2;
  }
  return ageo( verticalBefore ) / 2;
}

internal static unsafe void RefreshLayout( TableView * self ) 
{
  agdl( (LayoutView *) self );
}

/// <summary>
/// Reads the bridge pointer stored in the first 8 bytes of the holder.
/// </summary>
internal static unsafe TablePaginatorBridge * GetPaginatorBridge( PaginatorHolder * self ) 
{
  return (TablePaginatorBridge *) (*((long *) self));
}

/// <summary>
/// Releases the native GDI+ path whose handle is stored at the start of the wrapper; DeleteMatrix
/// does the same for a matrix.
/// </summary>
internal static unsafe void DeleteGraphicsPath( Gdiplus.GraphicsPath * self ) 
{
  GdipDeletePath( (void *) (*((long *) self)) );
}

internal static unsafe void DeleteMatrix( Gdiplus.Matrix * self ) 
{
  GdipDeleteMatrix( (void *) (*((long *) self)) );
}

/// <summary>
/// A null list is ignored. Otherwise the two names are appended in this order with no duplicate
/// check, so calling it twice adds them twice.
/// </summary>
internal static void AddDefaultInterfaceNames( List<string> pNameList ) 
{
  if ( pNameList != null ) 
  {
    pNameList.Add( "IFormat" );
    pNameList.Add( "IApplication" );
  }
}

/// <summary>
/// Adds one 32-bit item-count counter with the given name and help text to the collection.
/// </summary>
internal static void AddCounterCreationData( CounterCreationDataCollection counters, string counterName, string commandHelpText ) 
{
  CounterCreationData counterCreationData = new CounterCreationData();
  counterCreationData.CounterName = counterName;
  counterCreationData.CounterHelp = commandHelpText;
  counterCreationData.CounterType = PerformanceCounterType.NumberOfItems32;
  counters.Add( counterCreationData );
}

[SecuritySafeCritical]
[DebuggerStepThrough]
internal static unsafe CounterHandleSlot * AllocCounterHandle( CounterHandleSlot * self ) 
{
  IntPtr handlePointer = (IntPtr) GCHandle.Alloc( null );
  *((long *) self) = handlePointer.ToInt64();
  return self;
}

/// <summary>
/// Unlike the other Alloc methods, this overload creates the handle already pointing at the
/// counter, which stays reachable until FreeCounterHandle runs.
/// </summary>
internal static unsafe CounterHandleSlot * AllocCounterHandle( CounterHandleSlot * self, PerformanceCounter target ) 
{
  IntPtr handlePointer = (IntPtr) GCHandle.Alloc( target );
  *((long *) self) = handlePointer.ToInt64();
  return self;
}

/// <summary>
/// Frees the counter handle and zeroes the slot; a later Get or Set needs a new Alloc first.
/// </summary>
[SecurityCritical]
[DebuggerStepThrough]
internal static unsafe void FreeCounterHandle( CounterHandleSlot * self ) 
{
  IntPtr handlePointer = new IntPtr( *((long *) self) );
  GCHandle handle = (GCHandle) handlePointer;
  handle.Free();
  *((long *) self) = 0L;
}

[SecurityCritical]
[DebuggerStepThrough]
internal static unsafe CounterHandleSlot * SetCounterTarget( CounterHandleSlot * self, PerformanceCounter target ) 
{
  IntPtr handlePointer = new IntPtr( *((long *) self) );
  GCHandle handle = (GCHandle) handlePointer;
  handle.Target = target;
  return self;
}

/// <summary>
/// Casts the target to PerformanceCounter; ReadCounterTarget below returns the same value.
/// </summary>
[SecuritySafeCritical]
internal static unsafe PerformanceCounter GetCounterTarget( CounterHandleSlot * self ) 
{
  IntPtr handlePointer = new IntPtr( *((long *) self) );
  GCHandle handle = (GCHandle) handlePointer;
  return (PerformanceCounter) handle.Target;
}

[SecuritySafeCritical]
internal static unsafe PerformanceCounter ReadCounterTarget( CounterHandleSlot * self ) 
{
  IntPtr handlePointer = new IntPtr( *((long *) self) );
  GCHandle handle = (GCHandle) handlePointer;
  return (PerformanceCounter) handle.Target;
}

/// <summary>
/// Allocates an empty handle for a string held from native memory.
/// </summary>
[SecuritySafeCritical]
[DebuggerStepThrough]
internal static unsafe StringHandleSlot * AllocStringHandle( StringHandleSlot * self ) 
{
  IntPtr handlePointer = (IntPtr) GCHandle.Alloc( null );
  *((long *) self) = handlePointer.ToInt64();
  return self;
}

[DebuggerStepThrough]
[SecurityCritical]
internal static unsafe void FreeStringHandle( StringHandleSlot * self ) 
{
  IntPtr handlePointer = new IntPtr( *((long *) self) );
  GCHandle handle = (GCHandle) handlePointer;
  handle.Free();
  *((long *) self) = 0L;
}

/// <summary>
/// Points the handle at the string, keeping it reachable until the slot is freed.
/// </summary>
[DebuggerStepThrough]
[SecurityCritical]
internal static unsafe StringHandleSlot * SetStringTarget( StringHandleSlot * self, string target ) 
{
  IntPtr handlePointer = new IntPtr( *((long *) self) );
  GCHandle handle = (GCHandle) handlePointer;
  handle.Target = target;
  return self;
}

[SecuritySafeCritical]
internal static unsafe string GetStringTarget( StringHandleSlot * self ) 
{
  IntPtr handlePointer = new IntPtr( *((long *) self) );
  GCHandle handle = (GCHandle) handlePointer;
  return (string) handle.Target;
}

/// <summary>
/// Allocates an empty handle for a MutexHandleSlot; this document gives the slot no Set or Get
/// method.
/// </summary>
[SecuritySafeCritical]
[DebuggerStepThrough]
internal static unsafe MutexHandleSlot * AllocPointerHandle( MutexHandleSlot * self ) 
{
  IntPtr handlePointer = (IntPtr) GCHandle.Alloc( null );
  *((long *) self) = handlePointer.ToInt64();
  return self;
}

/// <summary>
/// Frees the handle and zeroes the slot, as the other Free methods do.
/// </summary>
[DebuggerStepThrough]
[SecurityCritical]
internal static unsafe void FreePointerHandle( MutexHandleSlot * self ) 
{
  IntPtr handlePointer = new IntPtr( *((long *) self) );
  GCHandle handle = (GCHandle) handlePointer;
  handle.Free();
  *((long *) self) = 0L;
}
}
