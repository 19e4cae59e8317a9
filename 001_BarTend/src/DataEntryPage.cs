/*
 * Forwards a managed property-change event to a native DataEntryPage through a proxy holding a raw
 * pointer to it. Once detach clears that pointer, the handler throws ArgumentNullException instead
 * of calling Module1.ywt.
 */
using Microsoft.VisualC;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[UnsafeValueType]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
[StructLayout(LayoutKind.Sequential, Size = 744)]
internal struct DataEntryPage
{
	/// <summary>
	/// One named 8-byte field inside a 744-byte opaque block.
	/// </summary>
	private long nativeData;

	public class delegate_proxy_type
	{
		private unsafe DataEntryPage* m_p_native_target;

		public unsafe delegate_proxy_type(DataEntryPage* pNativeTarget)
		{
			m_p_native_target = pNativeTarget;
		}

		public unsafe void detach()
		{
			m_p_native_target = null;
		}

		/// <summary>
		/// Has the EventHandler shape (sender, EventArgs), so it can be bound to a standard event.
		/// </summary>
		public unsafe void OnPropertiesChanged(object arg0, EventArgs arg1)
		{
			DataEntryPage* ptr = m_p_native_target;
			if (ptr == null)
			{
				throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
			}
			Module1.ywt(ptr, arg0, arg1);
		}
	}
}
