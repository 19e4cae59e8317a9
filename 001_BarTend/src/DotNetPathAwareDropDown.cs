/*
 * Forwards drop-down selection changes to a native DotNetPathAwareDropDown through a proxy holding
 * a raw pointer to it. After detach clears the pointer, OnSelectionChanged throws
 * ArgumentNullException rather than calling Module1.zfs.
 */
using BarTender.Managed.Controls;
using Microsoft.VisualC;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[MiscellaneousBits(64)]
[DebugInfoInPDB]
[NativeCppClass]
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 248)]
internal struct DotNetPathAwareDropDown
{
	/// <summary>
	/// The 248-byte layout is opaque; only its first 8 bytes are named.
	/// </summary>
	private long nativeData;

	public class delegate_proxy_type
	{
		private unsafe DotNetPathAwareDropDown* m_p_native_target;

		public unsafe delegate_proxy_type(DotNetPathAwareDropDown* pNativeTarget)
		{
			m_p_native_target = pNativeTarget;
		}

		public unsafe void detach()
		{
			m_p_native_target = null;
		}

		public unsafe void OnSelectionChanged(object arg0, DropDownSelectionChangedEventArgs arg1)
		{
			DotNetPathAwareDropDown* ptr = m_p_native_target;
			if (ptr == null)
			{
				throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
			}
			Module1.zfs(ptr, arg0, arg1);
		}
	}
}
