/*
 * Lets managed events reach a native DataEntryColumnPage object. The nested proxy keeps a raw
 * pointer to that object. Each handler checks the pointer, then passes it with the sender and
 * event arguments to a Module1 function. The constructor sets the pointer and detach clears it;
 * after that, every handler throws ArgumentNullException instead of calling into Module1.
 */
using BarTender.Managed;
using Microsoft.VisualC;
using Seagull.Forms.Controls;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[UnsafeValueType]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 736)]
internal struct DataEntryColumnPage
{
	/// <summary>
	/// Only the first 8 bytes are named; the declared size reserves all 736, so managed code treats
	/// the rest of the native object as opaque.
	/// </summary>
	private long nativeData;

	public class delegate_proxy_type
	{
		private unsafe DataEntryColumnPage* m_p_native_target;

		public unsafe delegate_proxy_type(DataEntryColumnPage* pNativeTarget)
		{
			m_p_native_target = pNativeTarget;
		}

		public unsafe void detach()
		{
			m_p_native_target = null;
		}

		public unsafe void OnColumnMoved(object arg0, ColumnMovedEventArgs arg1)
		{
			DataEntryColumnPage* ptr = m_p_native_target;
			if (ptr == null)
			{
				throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
			}
			Module1.ytj(ptr, arg0, arg1);
		}

		public unsafe void OnColumnCollectionReset(object arg0, List<RecordPickerColumnInfo> arg1)
		{
			DataEntryColumnPage* ptr = m_p_native_target;
			if (ptr == null)
			{
				throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
			}
			Module1.ytk(ptr, arg0, arg1);
		}
	}
}
