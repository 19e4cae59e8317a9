/*
 * Forwards a managed property-change event to a native RecordPickerPage through a proxy holding a
 * raw pointer to it. Once detach clears the pointer, the handler throws ArgumentNullException
 * instead of calling Module1.aaim.
 */
using Microsoft.VisualC;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[MiscellaneousBits(64)]
[UnsafeValueType]
[NativeCppClass]
[DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 712)]
internal struct RecordPickerPage
{
	/// <summary>
	/// The named field covers 8 of the 712 reserved bytes; the rest stays opaque.
	/// </summary>
	private long nativeData;

	public class delegate_proxy_type
	{
		private unsafe RecordPickerPage* m_p_native_target;

		public unsafe delegate_proxy_type(RecordPickerPage* pNativeTarget)
		{
			m_p_native_target = pNativeTarget;
		}

		public unsafe void detach()
		{
			m_p_native_target = null;
		}

		public unsafe void OnPropertiesChanged(object arg0, EventArgs arg1)
		{
			RecordPickerPage* ptr = m_p_native_target;
			if (ptr == null)
			{
				throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
			}
			Module1.aaim(ptr, arg0, arg1);
		}
	}
}
