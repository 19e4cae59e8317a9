/*
 * Managed support types for native interop. marshal_context disposes, in list order, every
 * IDisposable left in its clean-up list. NativeBufferHolder and UnicodeStringMarshaler each own
 * one native buffer, freed from Dispose or else from the finalizer. MRecipient and
 * DbRecordSetOptions are fixed-size native structs whose copy and destroy steps are forwarded to
 * Module1. DatabaseConfigurationProxy.delegate_proxy_type routes managed events to a native object
 * until it is detached, and SegmentRulesListObject chains rules in a singly linked list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using msclr.interop;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace msclr.interop
{
    internal class context_node_base
    {
        public static bool _Needs_Context = true;
    }

    internal class marshal_context : IDisposable
    {
        /// <summary>
        /// Items that are not IDisposable stay in the list but are skipped on disposal.
        /// </summary>
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

        public class CleanUpToken
        {
        }

        private void DisposeCleanUpList()
        {
            foreach (object item in _clean_up_list)
            {
                IDisposable disposable = item as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
        {
            // Only an explicit Dispose walks the list; the class has no finalizer.
            if (fDisposing)
            {
                DisposeCleanUpList();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// The finalizer frees the native buffer even when Dispose is never called; Dispose suppresses
    /// the finalizer and the pointer is cleared after freeing, so the buffer is freed only once.
    /// </summary>
    internal class NativeBufferHolder : context_node_base, IDisposable
    {
        private unsafe sbyte* _ptr;

        ~NativeBufferHolder()
        {
            this.Dispose(false);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
        {
            // FreeNativeBuffer is given _ptr whatever its value; after the first call that value
            // is null.
            Module1.FreeNativeBuffer(_ptr);
            _ptr = null;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal class UnicodeStringMarshaler : context_node_base, IDisposable
    {
        private IntPtr _ip;

        public unsafe UnicodeStringMarshaler(char** _to_object, string _from_object)
        {
            // StringToHGlobalUni copies the string, with a terminating NUL, into unmanaged memory;
            // a null string gives IntPtr.Zero, so the caller receives a null pointer.
            _ip = Marshal.StringToHGlobalUni(_from_object);
            *_to_object = (char*)_ip.ToPointer();
        }

        ~UnicodeStringMarshaler()
        {
            this.Dispose(false);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
        {
            // The zero check makes a second Dispose, or the finalizer after a Dispose, do nothing.
            if (_ip != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_ip);
                _ip = IntPtr.Zero;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

/// <summary>
/// Size fixes the native layout at 32 bytes; the code here handles it only through pointers.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
internal struct MRecipient
{
    private long __dummy;

    /// <summary>
    /// Copying goes through Module1 with both pointers, so the native side decides how the members
    /// are copied.
    /// </summary>
    [SpecialName]
    public static unsafe void CopyRecipient(MRecipient* _that, MRecipient* rhs)
    {
        Module1.MRecipient_Copy(_that, rhs);
    }

    [SpecialName]
    public static unsafe void DestroyRecipient(MRecipient* _this)
    {
        Module1.MRecipient_Destroy(_this);
    }
}

/// <summary>
/// Fixed 48-byte native layout, copied and destroyed only through Module1.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 48)]
[NativeCppClass]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
internal struct DbRecordSetOptions
{
    private long __dummy;

    [SpecialName]
    public static unsafe void CopyOptions(DbRecordSetOptions* _this, DbRecordSetOptions* _0)
    {
        Module1.DbRecordSetOptions_Copy(_this, _0);
    }

    [SpecialName]
    public static unsafe void DestroyOptions(DbRecordSetOptions* _this)
    {
        Module1.DbRecordSetOptions_Destroy(_this);
    }
}

namespace ClrDatabaseConversionSupport
{
    internal class SegmentRulesListObject
    {
        public Seagull.Data.SAPIDocFileClient.SimpleRule simpleRule;
        public Seagull.Data.SAPIDocFileClient.MultilineRule multilineRule;
        public int leftParens;
        public int rightParens;
        public int andOr;
        /// <summary>
        /// Null marks the last node in the chain.
        /// </summary>
        public SegmentRulesListObject nextObject;
    }
}

/// <summary>
/// Fixed 88-byte native layout; the nested proxy reaches it through its stored pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 88)]
[NativeCppClass]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
internal struct DatabaseConfigurationProxy
{
    private long __dummy;

    public class delegate_proxy_type
    {
        private unsafe DatabaseConfigurationProxy* m_p_native_target;

        public unsafe delegate_proxy_type(DatabaseConfigurationProxy* pNativeTarget)
        {
            m_p_native_target = pNativeTarget;
        }

        /// <summary>
        /// After this, every handler throws ArgumentNullException instead of forwarding.
        /// </summary>
        public unsafe void detach()
        {
            m_p_native_target = null;
        }

        public unsafe void OnEditQueryPrompts(IntPtr arg0, Seagull.Data.Configuration.QueryPromptEventArgs arg1)
        {
            // Each handler reads the pointer once and throws when detach has cleared it, so no
            // forwarded call gets a null target.
            DatabaseConfigurationProxy* _p_stor_native_target = m_p_native_target;
            if (_p_stor_native_target == null)
            {
                throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
            }
            Module1.DatabaseConfigurationProxy_OnEditQueryPrompts(_p_stor_native_target, arg0, arg1);
        }

        public unsafe void OnListSegmentDescriptions(object arg0, Seagull.Data.Configuration.SAPIDocSegmentDescriptionEventArgs arg1)
        {
            DatabaseConfigurationProxy* _p_stor_native_target = m_p_native_target;
            if (_p_stor_native_target == null)
            {
                throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
            }
            Module1.DatabaseConfigurationProxy_OnListSegmentDescriptions(_p_stor_native_target, arg0, arg1);
        }

        /// <summary>
        /// arg1 is passed by ref, so the native handler can replace the list the caller sees.
        /// </summary>
        public unsafe void OnPromptQueryPrompts(IntPtr arg0, ref List<Seagull.Data.Configuration.FilterVariableInfo> arg1)
        {
            DatabaseConfigurationProxy* _p_stor_native_target = m_p_native_target;
            if (_p_stor_native_target == null)
            {
                throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
            }
            Module1.DatabaseConfigurationProxy_OnPromptQueryPrompts(_p_stor_native_target, arg0, ref arg1);
        }
    }
}

namespace std
{
    [NativeCppClass]
    [MiscellaneousBits(64)]
    [DebugInfoInPDB]
    internal struct StdEmptyValue
    {
        /// <summary>
        /// The struct has no fields, so there is nothing to assign.
        /// </summary>
        [SpecialName]
        public static unsafe void AssignValue(StdEmptyValue* _this, StdEmptyValue* _other)
        {
        }
    }
}
