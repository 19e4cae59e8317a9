using Seagull.Editors.Script;
using Seagull.Librarian.LocationSetup;
using Seagull.Services.SecuritySettings.Contracts;
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

internal partial class Module1
{
    /// <summary>
    /// Allocates a normal GCHandle with no target and writes its IntPtr as a 64-bit value into the
    /// first eight bytes of the slot. It returns the same slot so a call to SetSymbolDialogTarget
    /// can follow directly. The handle stays allocated until FreeSymbolDialogHandle runs, so the
    /// slot value must not be overwritten before then.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal unsafe static NativeSymbolDialogHandle* AllocSymbolDialogHandle(NativeSymbolDialogHandle* slot)
    {
        IntPtr handlePointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)slot = (long)handlePointer;
        return slot;
    }

    /// <summary>
    /// Rebuilds the GCHandle from the slot, frees it and zeroes the slot. Because the slot is then
    /// zero, a second free or a later get on the same slot makes GCHandle.FromIntPtr throw
    /// InvalidOperationException rather than reach a released handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal unsafe static void FreeSymbolDialogHandle(NativeSymbolDialogHandle* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    /// <summary>
    /// Replaces the target of the handle already in the slot, so the slot must hold a value from
    /// AllocSymbolDialogHandle that has not been freed. Passing null drops the reference while the
    /// handle itself stays allocated.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static NativeSymbolDialogHandle* SetSymbolDialogTarget(NativeSymbolDialogHandle* slot, SSymbolDialog.delegate_proxy_type target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    /// <summary>
    /// Returns the handle's target cast to the proxy type. The result is null when no target was
    /// set, and an InvalidCastException is thrown when an object of another type was stored.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal unsafe static SSymbolDialog.delegate_proxy_type GetSymbolDialogTarget(NativeSymbolDialogHandle* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (SSymbolDialog.delegate_proxy_type)handle.Target;
    }

    /// <summary>
    /// Same lookup and cast as GetSymbolDialogTarget, with the same results for an empty or
    /// mismatched target.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal unsafe static SSymbolDialog.delegate_proxy_type ReadSymbolDialogTarget(NativeSymbolDialogHandle* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (SSymbolDialog.delegate_proxy_type)handle.Target;
    }

    internal unsafe static void NotifySettingChanged(SLocationManager* manager, int settingId)
    {
    }

    internal unsafe static void NotifySettingPathChanged(SLocationManager* manager, int settingId, char* path)
    {
    }

    /// <summary>
    /// Location-manager variant of the slot pattern: it allocates an empty GCHandle and writes it
    /// as 64 bits into the slot. Pair it with FreeLocationManagerHandle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal unsafe static NativeLocationHandle* AllocLocationManagerHandle(NativeLocationHandle* slot)
    {
        IntPtr handlePointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)slot = (long)handlePointer;
        return slot;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot; any later free or get on this slot then throws from
    /// GCHandle.FromIntPtr.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal unsafe static void FreeLocationManagerHandle(NativeLocationHandle* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    /// <summary>
    /// Stores the LocationManager in an allocated slot. Setting a new one replaces the old
    /// reference, which then no longer keeps that object alive.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal unsafe static NativeLocationHandle* SetLocationManagerTarget(NativeLocationHandle* slot, LocationManager target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    /// <summary>
    /// Casts the stored target back to LocationManager, giving null if nothing was set.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal unsafe static LocationManager GetLocationManagerTarget(NativeLocationHandle* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (LocationManager)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal unsafe static LocationManager ReadLocationManagerTarget(NativeLocationHandle* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (LocationManager)handle.Target;
    }

    /// <summary>
    /// Page slots only get allocation and freeing here; targets for them are set and read
    /// elsewhere.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static NativePageHandle* AllocPageHandle(NativePageHandle* slot)
    {
        IntPtr handlePointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)slot = (long)handlePointer;
        return slot;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal unsafe static void FreePageHandle(NativePageHandle* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    /// <summary>
    /// Dialog slots follow the same allocate, write 64 bits, free and zero steps as the other slot
    /// types.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal unsafe static NativeDialogHandle* AllocDialogHandle(NativeDialogHandle* slot)
    {
        IntPtr handlePointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)slot = (long)handlePointer;
        return slot;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal unsafe static void FreeDialogHandle(NativeDialogHandle* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    /// <summary>
    /// Reads the target of a dialog slot as an SLocationManager proxy, so whatever stored the
    /// target must have stored that proxy type, or the cast throws.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal unsafe static SLocationManager.delegate_proxy_type GetLocationManagerProxy(NativeDialogHandle* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (SLocationManager.delegate_proxy_type)handle.Target;
    }

    /// <summary>
    /// Same cast as GetLocationManagerProxy on the same kind of slot.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal unsafe static SLocationManager.delegate_proxy_type ReadLocationManagerProxy(NativeDialogHandle* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (SLocationManager.delegate_proxy_type)handle.Target;
    }

    /// <summary>
    /// Registers saveMessageName with Windows. RegisterWindowMessageW returns the same id for the
    /// same name in every process of the session, so separate windows agree on the message. A zero
    /// result means registration failed, and it is stored as is.
    /// </summary>
    internal unsafe static void InitializeSaveMessage()
    {
        saveMessageId = RegisterWindowMessageW(saveMessageName);
    }

    /// <summary>
    /// Base64-decodes the text and passes the bytes and keyNumber to adyb, then reads the returned
    /// bytes as UTF-8. It returns null when adyb returns null. Null or malformed Base64 input
    /// throws from Convert.FromBase64String before adyb runs.
    /// </summary>
    internal static string DecryptText(string cipherText, int keyNumber)
    {
        byte[] array = adyb(Convert.FromBase64String(cipherText), keyNumber);
        if (array != null)
        {
            return Encoding.UTF8.GetString(array);
        }
        return null;
    }

    /// <summary>
    /// Same registration as InitializeSaveMessage, for the script message name.
    /// </summary>
    internal unsafe static void InitializeScriptMessage()
    {
        scriptMessageId = RegisterWindowMessageW(scriptMessageName);
    }

    /// <summary>
    /// The dialog pointer is not read; the result depends only on whether item is null.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HasDocument(ScriptEditorDialog* dialog, ScriptDocumentItem item)
    {
        if (item == null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Script-editor slot: it allocates an empty GCHandle and writes it as 64 bits into the slot,
    /// returning the slot for chaining.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal unsafe static NativeScriptEditorHandle* AllocScriptEditorHandle(NativeScriptEditorHandle* slot)
    {
        IntPtr handlePointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)slot = (long)handlePointer;
        return slot;
    }

    /// <summary>
    /// Frees the editor handle and zeroes the slot, so reuse requires a fresh
    /// AllocScriptEditorHandle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal unsafe static void FreeScriptEditorHandle(NativeScriptEditorHandle* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    /// <summary>
    /// Stores the ScriptEditor in a slot that must already hold an allocated handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal unsafe static NativeScriptEditorHandle* SetScriptEditorTarget(NativeScriptEditorHandle* slot, ScriptEditor target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    /// <summary>
    /// Script-dialog slot allocation, with the same rules as the other slot kinds.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static NativeScriptDialogHandle* AllocScriptDialogHandle(NativeScriptDialogHandle* slot)
    {
        IntPtr handlePointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)slot = (long)handlePointer;
        return slot;
    }

    /// <summary>
    /// Frees the dialog handle and zeroes the slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal unsafe static void FreeScriptDialogHandle(NativeScriptDialogHandle* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    /// <summary>
    /// Attaches the dialog proxy to an allocated slot, replacing any earlier target.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal unsafe static NativeScriptDialogHandle* SetScriptDialogTarget(NativeScriptDialogHandle* slot, ScriptEditorDialog.delegate_proxy_type target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = target;
        return slot;
    }

    /// <summary>
    /// Casts the target back to the dialog proxy type; the result is null if none was set.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal unsafe static ScriptEditorDialog.delegate_proxy_type GetScriptDialogTarget(NativeScriptDialogHandle* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (ScriptEditorDialog.delegate_proxy_type)handle.Target;
    }

    /// <summary>
    /// Same lookup as GetScriptDialogTarget.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal unsafe static ScriptEditorDialog.delegate_proxy_type ReadScriptDialogTarget(NativeScriptDialogHandle* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (ScriptEditorDialog.delegate_proxy_type)handle.Target;
    }

    internal unsafe static void ReleaseScriptEngine(ScriptEditorEngine* engine)
    {
    }

    /// <summary>
    /// Returns true to skip when the DllMain reason is uint.MaxValue, when the vcclrit reason is
    /// anything other than uint.MaxValue, or when the DllMain reason is neither 0 nor 1. For
    /// example, a DllMain reason of 1 with a vcclrit reason of uint.MaxValue fails all three tests
    /// and returns false, so init proceeds.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ShouldSkipModuleInit()
    {
        return __native_dllmain_reason == uint.MaxValue || __native_vcclrit_reason != uint.MaxValue || (__native_dllmain_reason != 1u && __native_dllmain_reason != 0u);
    }

    /// <summary>
    /// Always throws, wrapping both the exception that stopped the load and the one raised while
    /// cleaning up, so neither is lost.
    /// </summary>
    internal static void ThrowNestedLoadFailure(Exception innerException, Exception nestedException)
    {
        throw new CppRuntime.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    /// <summary>
    /// Always throws ModuleLoadException with the given text and no inner exception.
    /// </summary>
    internal static void ThrowModuleLoadFailure(string errorMessage)
    {
        throw new CppRuntime.ModuleLoadException(errorMessage);
    }

    /// <summary>
    /// Always throws, keeping the failing exception as the inner exception.
    /// </summary>
    internal static void ThrowModuleLoadFailure(string errorMessage, Exception innerException)
    {
        throw new CppRuntime.ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// Adds the handler to the module uninitializer list, which RegisterUnloadEvents uses for
    /// OnModuleUnload.
    /// </summary>
    internal static void RegisterUninitializer(EventHandler handler)
    {
        CppRuntime.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Ignores the cookie and returns 0.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal unsafe static int KeepAliveCookie(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// True in two cases: aeam() holds while not shutting down, or aean() holds while not exiting
    /// and native startup is still uninitialized. Otherwise it returns the default false.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsStartupPending()
    {
        bool result = default(bool);
        if ((aeam() && isShuttingDown == false) || (aean() && isExiting == false && __native_startup_state == __enative_startup_state.__uninitialized))
        {
            result = true;
        }
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInitialized()
    {
        return initialized;
    }

    /// <summary>
    /// OnModuleUnload does nothing while exitFlag is zero, so clearing it turns off the unload
    /// path.
    /// </summary>
    internal static void ClearPendingExit()
    {
        exitFlag = 0;
    }

    /// <summary>
    /// OnModuleUnload runs its body only when it swaps this guard from 0 to 1, so resetting it to 0
    /// lets the body run once more.
    /// </summary>
    internal static void ResetExitGuard()
    {
        exitGuard = 0;
    }

    internal static void ClearLoadFlag()
    {
        loadFlag = false;
    }

    /// <summary>
    /// Each Reset*Progress method returns one progress marker to BeforeConstruction.
    /// </summary>
    internal static void ResetUnloadProgress()
    {
        unloadProgress = CppRuntime.Progress.State.BeforeConstruction;
    }

    internal static void ResetInitProgress()
    {
        initProgress = CppRuntime.Progress.State.BeforeConstruction;
    }

    internal static void ResetRegisterProgress()
    {
        registerProgress = CppRuntime.Progress.State.BeforeConstruction;
    }

    internal static void ResetAppExitProgress()
    {
        appExitProgress = CppRuntime.Progress.State.BeforeConstruction;
    }

    /// <summary>
    /// Stores the appdomain-specific message in the instance's string slot before calling aeaq, so
    /// a failure inside aeaq is reported by LoadModule's catch with this text.
    /// </summary>
    [System.Security.SecurityCritical]
    internal unsafe static void ReportAppDomainLoadFailure(CppRuntime.LanguageSupport* instance)
    {
        SetStringTarget((StringHandleSlot*)instance, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        aeaq();
    }

    /// <summary>
    /// Records the registration message first, so a failure while adding OnModuleUnload to the
    /// uninitializer list reports this stage.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal unsafe static void RegisterUnloadEvents(CppRuntime.LanguageSupport* instance)
    {
        SetStringTarget((StringHandleSlot*)instance, "The C++ module failed to load during registration for the unload events.\n");
        RegisterUninitializer(OnModuleUnload);
    }

    /// <summary>
    /// Runs _app_exit_callback; it is called on both the unload path and the load-failure path.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static void InvokeAppExitCallback()
    {
        _app_exit_callback();
        return;
    }

    /// <summary>
    /// Runs the exit callback and clears isShuttingDown. When a C runtime exit is pending, it runs
    /// _cexit, returns native startup to uninitialized so IsStartupPending can report true again,
    /// and clears the pending flag. isExiting is cleared last.
    /// </summary>
    [System.Security.SecurityCritical]
    internal unsafe static int HandleAppExit(void* cookie)
    {
        _exit_callback();
        isShuttingDown = false;
        if (isCexitPending)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            isCexitPending = false;
        }
        isExiting = false;
        return 0;
    }

    /// <summary>
    /// Acts only when exitFlag is set and this thread is the one that swaps exitGuard from 0 to 1,
    /// so the body runs at most once per guard reset. The count is decremented before the exit
    /// callback, and aebh runs only when that decrement reached zero. For example, a count of 1
    /// becomes 0, which triggers aebh; a count of 2 becomes 1 and skips it.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    internal static void OnModuleUnload(object source, EventArgs arguments)
    {
        if (exitFlag != 0 && System.Threading.Interlocked.Exchange(ref exitGuard, 1) == 0)
        {
            bool lastReference = System.Threading.Interlocked.Decrement(ref loadRefCount) == 0;
            InvokeAppExitCallback();
            if (lastReference)
            {
                aebh();
            }
        }
    }

    /// <summary>
    /// Drops a load reference after a failed load, with the same decrement, callback and
    /// aebh-at-zero steps as OnModuleUnload but without checking exitFlag or the guard. Any
    /// exception raised here is rethrown together with the original load failure as a
    /// nested-failure exception; non-CLS exceptions pass null for the nested one.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void ReleaseLoadReference(CppRuntime.LanguageSupport* instance, Exception innerException)
    {
        try
        {
            bool lastReference = System.Threading.Interlocked.Decrement(ref loadRefCount) == 0;
            InvokeAppExitCallback();
            if (lastReference)
            {
                aebh();
            }
        }
        catch (Exception nestedException)
        {
            ThrowNestedLoadFailure(innerException, nestedException);
        }
        catch
        {
            ThrowNestedLoadFailure(innerException, null);
        }
    }

    /// <summary>
    /// Allocates the string handle inside the instance's memory. This must come before any
    /// SetStringTarget or GetStringTarget on the instance.
    /// </summary>
    [System.Security.SecurityCritical]
    internal unsafe static CppRuntime.LanguageSupport* BeginModuleLoad(CppRuntime.LanguageSupport* instance)
    {
        AllocStringHandle((StringHandleSlot*)instance);
        return instance;
    }

    /// <summary>
    /// Frees the string handle in the instance, after which the load message can no longer be read
    /// from it.
    /// </summary>
    [System.Security.SecurityCritical]
    internal unsafe static void EndModuleLoad(CppRuntime.LanguageSupport* instance)
    {
        FreeStringHandle((StringHandleSlot*)instance);
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void LoadModule(CppRuntime.LanguageSupport* instance)
    {
        // Stays false if SetStringTarget throws, so that failure skips ReleaseLoadReference.
        bool referenceTaken = false;
        // The reference count is raised inside the finally of an empty try in a constrained
        // region, so a thread abort cannot land between the increment and setting referenceTaken.
        // The catch blocks rely on referenceTaken to undo the increment exactly once.
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // Stored before any work so that even the first failure carries a generic load
            // message; later stages can overwrite it with a more specific one.
            SetStringTarget((StringHandleSlot*)instance, "The C++ module failed to load.\n");
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                System.Threading.Interlocked.Increment(ref loadRefCount);
                referenceTaken = true;
            }
            // aebe runs with the reference already held; if it throws, the catch blocks release
            // the reference and rethrow as ModuleLoadException.
            aebe(instance);
        }
        catch (Exception innerException)
        {
            if (referenceTaken)
            {
                ReleaseLoadReference(instance, innerException);
            }
            // The exception text is the message stored last in the instance slot, and the original
            // exception becomes the inner exception.
            ThrowModuleLoadFailure(GetStringTarget((StringHandleSlot*)instance), innerException);
        }
        catch
        {
            if (referenceTaken)
            {
                ReleaseLoadReference(instance, null);
            }
            // Non-CLS exceptions get the same release and rethrow, but with no inner exception.
            ThrowModuleLoadFailure(GetStringTarget((StringHandleSlot*)instance), null);
        }
    }

    /// <summary>
    /// Returns the GCHandle rebuilt from storedHandle, boxed as a ValueType, or null when no handle
    /// is stored.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal unsafe static System.ValueType GetStoredValue()
    {
        if (storedHandle != null)
        {
            return GCHandle.FromIntPtr((IntPtr)storedHandle);
        }
        return null;
    }

    /// <summary>
    /// Clears storedHandle before passing the value to aebq, so GetStoredValue returns null unless
    /// aebq stores a new handle.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static void SetStoredValue(object value)
    {
        storedHandle = null;
        aebq(value);
    }

    /// <summary>
    /// True when aebr() returns a non-null object; the scope and lock methods branch on this.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasStoredValue()
    {
        return aebr() != null;
    }

    /// <summary>
    /// On the first entry, or after the stored object is gone, it stores a new lock object and
    /// resets the depth to 0. The depth is then raised, so the first call leaves it at 1.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void IncrementScopeDepth()
    {
        if (!HasStoredValue())
        {
            SetStoredValue(new object());
            scopeDepth = 0;
        }
        scopeDepth++;
    }

    /// <summary>
    /// When the depth reaches zero, it calls aebs. For example, two BeginScope calls followed by
    /// two EndScope calls move the depth 1, 2, 1, 0, and only the last call reaches aebs.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void DecrementScopeDepth()
    {
        scopeDepth--;
        if (scopeDepth == 0)
        {
            aebs();
        }
    }

    /// <summary>
    /// Locks the object from aebr() with Monitor, so each call must be matched by ExitStoredLock on
    /// the same thread.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void EnterStoredLock()
    {
        System.Threading.Monitor.Enter(aebr());
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void ExitStoredLock()
    {
        System.Threading.Monitor.Exit(aebr());
    }

    /// <summary>
    /// Locks only when a stored object exists and reports whether it did, so callers should call
    /// TryExitStoredLock only after a true result.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterStoredLock()
    {
        bool result = false;
        if (HasStoredValue())
        {
            EnterStoredLock();
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Exits only when a stored object exists. The object must be the same one that was entered, or
    /// Monitor.Exit throws SynchronizationLockException.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitStoredLock()
    {
        bool result = false;
        if (HasStoredValue())
        {
            ExitStoredLock();
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Raises the scope depth, then reports whether a stored object exists; the atexit initializers
    /// build their tables only on true.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool BeginScope()
    {
        IncrementScopeDepth();
        return HasStoredValue();
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void EndScope()
    {
        DecrementScopeDepth();
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal unsafe static int _initatexit_m()
    {
        int result = 0;
        if (BeginScope())
        {
            atExitBegin = (delegate*<void>*)EncodePointer(Marshal.AllocHGlobal(256).ToPointer());
            atExitEnd = atExitBegin;
            atExitSize = 32uL;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Builds the same 256-byte, 32-entry encoded table for the app-domain exit list, but returns 1
    /// even when BeginScope reports no stored object and no table is built.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal unsafe static int _initatexit_app_domain()
    {
        if (BeginScope())
        {
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(Marshal.AllocHGlobal(256).ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32uL;
        }
        return 1;
    }

    /// <summary>
    /// Uses CppRuntime.ThisModule's type to reach the module this code belongs to.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(CppRuntime.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the pointer's value as a metadata token, truncated to int, and resolves it in this
    /// module to a method handle. It returns that method's native entry point as a function
    /// pointer; a value that is not a method token in this module makes ResolveMethodPointer throw.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        RuntimeMethodHandle methodHandle = GetThisModuleHandle().ResolveMethodHandle((int)methodToken);
        return (delegate*<void*>)methodHandle.GetFunctionPointer().ToPointer();
    }
}

/// <summary>
/// Only the 88-byte size is declared, so managed code handles this value as an opaque block through
/// pointers. Assignment and destruction are left to the Module1 routines it calls.
/// </summary>
[Microsoft.VisualC.MiscellaneousBits(64)]
[Microsoft.VisualC.DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 88)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct DbFieldName
{
    [System.Runtime.CompilerServices.SpecialName]
    public unsafe static void AssignDbFieldName(DbFieldName* dest, DbFieldName* orig)
    {
        Module1.aeet(dest, orig);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public unsafe static void DestroyDbFieldName(DbFieldName* thisRef)
    {
        Module1.aegi(thisRef);
    }
}

/// <summary>
/// An opaque 8-byte value. Destruction reinterprets the pointer as NativeStringRef and reuses the
/// routine of NativeStringRef.DestroyNativeHandle; both types are declared with 8 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[Microsoft.VisualC.DebugInfoInPDB]
[System.Runtime.CompilerServices.NativeCppClass]
[Microsoft.VisualC.MiscellaneousBits(64)]
internal struct SStringW
{
    [System.Runtime.CompilerServices.SpecialName]
    public unsafe static void AssignStringW(SStringW* dest, SStringW* orig)
    {
        Module1.aeoz(dest, orig);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public unsafe static void DestroyStringW(SStringW* thisRef)
    {
        Module1.aedh((NativeStringRef*)thisRef);
    }
}

/// <summary>
/// An opaque 8-byte value, copied and destroyed only through the Module1 routines below.
/// </summary>
[Microsoft.VisualC.MiscellaneousBits(64)]
[Microsoft.VisualC.DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 8)]
[System.Runtime.CompilerServices.NativeCppClass]
public struct NativeStringRef
{
    [System.Runtime.CompilerServices.SpecialName]
    public unsafe static void AssignNativeHandle(NativeStringRef* dest, NativeStringRef* orig)
    {
        Module1.aedq(dest, orig);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public unsafe static void DestroyNativeHandle(NativeStringRef* thisRef)
    {
        Module1.aedh(thisRef);
    }
}

/// <summary>
/// An opaque 96-byte value whose copy and destroy steps both go through Module1 routines.
/// </summary>
[Microsoft.VisualC.DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 96)]
[Microsoft.VisualC.MiscellaneousBits(65)]
[System.Runtime.CompilerServices.NativeCppClass]
public struct ProductKeyCodeData
{
    [System.Runtime.CompilerServices.SpecialName]
    public unsafe static void AssignProductKeyCodeData(ProductKeyCodeData* dest, ProductKeyCodeData* orig)
    {
        Module1.adig(dest, orig);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public unsafe static void DestroyProductKeyCodeData(ProductKeyCodeData* thisRef)
    {
        Module1.yld(thisRef);
    }
}

namespace Microsoft.VisualC.MFC
{
    /// <summary>
    /// Wraps a raw window handle so WinForms calls that take an IWin32Window, such as an owner for
    /// a dialog, can use a native window. It does not create or destroy the window.
    /// </summary>
    public class CWin32Window : IWin32Window
    {
        /// <summary>
        /// A raw handle kept as given; it can go stale if the native window is destroyed.
        /// </summary>
        private unsafe HWND__* m_hWnd;

        public unsafe CWin32Window(HWND__* hWnd)
        {
            m_hWnd = hWnd;
        }

        public virtual unsafe IntPtr Handle => (IntPtr)(void*)m_hWnd;
    }
}

/// <summary>
/// A 704-byte native page whose proxy only keeps and clears the back pointer, with no event
/// forwarding.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 704)]
[Microsoft.VisualC.DebugInfoInPDB]
[System.Runtime.CompilerServices.NativeCppClass]
[Microsoft.VisualC.MiscellaneousBits(64)]
[System.Runtime.CompilerServices.UnsafeValueType]
internal struct DropdownListBoxPage
{
    public class delegate_proxy_type
    {
        private unsafe DropdownListBoxPage* m_p_native_target;

        public unsafe delegate_proxy_type(DropdownListBoxPage* pNativeTarget)
        {
            m_p_native_target = pNativeTarget;
        }

        /// <summary>
        /// After detach, the pointer is null, so any later forwarding call on a proxy of this kind
        /// throws instead of using the native object.
        /// </summary>
        public unsafe void detach()
        {
            m_p_native_target = null;
        }
    }
}

internal class Doc
{
    public string xml;

    public SecurityXmlDoc doc;
}

[Microsoft.VisualC.MiscellaneousBits(64)]
[Microsoft.VisualC.DebugInfoInPDB]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeValue
{
    [System.Runtime.CompilerServices.SpecialName]
    public unsafe static void AssignNativeValue(NativeValue* dest, NativeValue* orig)
    {
    }
}

[StructLayout(LayoutKind.Sequential, Size = 704)]
[Microsoft.VisualC.MiscellaneousBits(64)]
[System.Runtime.CompilerServices.UnsafeValueType]
[System.Runtime.CompilerServices.NativeCppClass]
[Microsoft.VisualC.DebugInfoInPDB]
internal struct LayoutColumnsPage
{
    /// <summary>
    /// Managed event sink for a native page: it holds a raw pointer to the page and forwards events
    /// to Module1 with that pointer.
    /// </summary>
    public class delegate_proxy_type
    {
        private unsafe LayoutColumnsPage* m_p_native_target;

        public unsafe delegate_proxy_type(LayoutColumnsPage* pNativeTarget)
        {
            m_p_native_target = pNativeTarget;
        }

        public unsafe void detach()
        {
            m_p_native_target = null;
        }

        /// <summary>
        /// Forwards the event to xmt with the native page. It throws ArgumentNullException when the
        /// proxy was never attached or has been detached.
        /// </summary>
        public unsafe void OnPropertiesChanged(object arg0, BarTender.Managed.LayoutColumnsEventArgs arg1)
        {
            // The field is read once into a local, so the null check and the call use the same
            // pointer value.
            LayoutColumnsPage* native_target = m_p_native_target;
            if (native_target == null)
            {
                throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
            }
            Module1.xmt(native_target, arg0, arg1);
        }
    }
}

[Microsoft.VisualC.MiscellaneousBits(64)]
[Microsoft.VisualC.DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 704)]
[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.CompilerServices.UnsafeValueType]
internal struct LayoutRowsPage
{
    /// <summary>
    /// Same proxy shape as LayoutColumnsPage, for the rows page.
    /// </summary>
    public class delegate_proxy_type
    {
        private unsafe LayoutRowsPage* m_p_native_target;

        public unsafe delegate_proxy_type(LayoutRowsPage* pNativeTarget)
        {
            m_p_native_target = pNativeTarget;
        }

        public unsafe void detach()
        {
            m_p_native_target = null;
        }

        /// <summary>
        /// Forwards the event to xnt, throwing if the native target is gone.
        /// </summary>
        public unsafe void OnPropertiesChanged(object arg0, BarTender.Managed.LayoutRowsEventArgs arg1)
        {
            LayoutRowsPage* native_target = m_p_native_target;
            if (native_target == null)
            {
                throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
            }
            Module1.xnt(native_target, arg0, arg1);
        }
    }
}

/// <summary>
/// Proxy for a 176-byte native form with three handlers. Each one checks the native pointer before
/// forwarding and returns the native result.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 176)]
[System.Runtime.CompilerServices.NativeCppClass]
[Microsoft.VisualC.MiscellaneousBits(64)]
[Microsoft.VisualC.DebugInfoInPDB]
internal struct DataSourceDataTypeForm
{
    public class delegate_proxy_type
    {
        private unsafe DataSourceDataTypeForm* m_p_native_target;

        public unsafe delegate_proxy_type(DataSourceDataTypeForm* pNativeTarget)
        {
            m_p_native_target = pNativeTarget;
        }

        public unsafe void detach()
        {
            m_p_native_target = null;
        }

        /// <summary>
        /// Returns xox's result as a one-byte bool, matching the U1 marshalling on the return and
        /// on arg1.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool OnDataTypePropertyChanged(object arg0, [MarshalAs(UnmanagedType.U1)] bool arg1)
        {
            DataSourceDataTypeForm* native_target = m_p_native_target;
            if (native_target == null)
            {
                throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
            }
            return Module1.xox(native_target, arg0, arg1);
        }

        /// <summary>
        /// Returns the string produced by xoz for the formatter event.
        /// </summary>
        public unsafe string OnGetLegacyDateTimeFormatString(object arg0, Seagull.Data.Formatting.LegacyFormatterEventArgs arg1)
        {
            DataSourceDataTypeForm* native_target = m_p_native_target;
            if (native_target == null)
            {
                throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
            }
            return Module1.xoz(native_target, arg0, arg1);
        }

        /// <summary>
        /// Returns the pattern list produced by xpa; a detached proxy throws instead of returning
        /// null.
        /// </summary>
        public unsafe Seagull.Data.Formatting.DateTimePatternList OnGetLegacyPatternList(object arg0, Seagull.Data.Formatting.LegacyFormatterEventArgs arg1)
        {
            DataSourceDataTypeForm* native_target = m_p_native_target;
            if (native_target == null)
            {
                throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
            }
            return Module1.xpa(native_target, arg0, arg1);
        }
    }
}

/// <summary>
/// A 32-byte value. Destruction passes it to aeej reinterpreted as SObject*, while assignment goes
/// through aeni.
/// </summary>
[Microsoft.VisualC.DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 32)]
[Microsoft.VisualC.MiscellaneousBits(64)]
[System.Runtime.CompilerServices.UnsafeValueType]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct SDecimal
{
    [System.Runtime.CompilerServices.SpecialName]
    public unsafe static void AssignDecimal(SDecimal* dest, SDecimal* orig)
    {
        Module1.aeni(dest, orig);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public unsafe static void DestroyDecimal(SDecimal* thisRef)
    {
        Module1.aeej((SObject*)thisRef);
    }
}
