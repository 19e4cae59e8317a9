/*
 * Forwards a managed property-change event to a native DropdownRecordPickerPage through a proxy
 * holding a raw pointer to it. Once detach clears the pointer, the handler throws
 * ArgumentNullException instead of calling Module1.zlw.
 */
using Microsoft.VisualC;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[MiscellaneousBits(64)]
[UnsafeValueType]
[DebugInfoInPDB]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 712)]
internal struct DropdownRecordPickerPage
{
	/// <summary>
	/// The named field covers 8 of the 712 reserved bytes; the rest stays opaque.
	/// </summary>
	private long nativeData;

	public class delegate_proxy_type
	{
		private unsafe DropdownRecordPickerPage* m_p_native_target;

		public unsafe delegate_proxy_type(DropdownRecordPickerPage* pNativeTarget)
		{
			m_p_native_target = pNativeTarget;
		}

		public unsafe void detach()
		{
			m_p_native_target = null;
		}

		public unsafe void OnPropertiesChanged(object arg0, EventArgs arg1)
		{
			DropdownRecordPickerPage* ptr = m_p_native_target;
			if (ptr == null)
			{
				throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
			}
			Module1.zlw(ptr, arg0, arg1);
		}
	}
}
