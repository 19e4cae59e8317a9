/*
 * Forwards a managed property-change event to a native ErrorHandlingPage through a proxy holding a
 * raw pointer to it. Once detach clears the pointer, the handler throws ArgumentNullException
 * instead of calling Module1.zng.
 */
using Microsoft.VisualC;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[MiscellaneousBits(64)]
[DebugInfoInPDB]
[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 976)]
internal struct ErrorHandlingPage
{
	/// <summary>
	/// The named field covers 8 of the 976 reserved bytes; the rest stays opaque.
	/// </summary>
	private long nativeData;

	public class delegate_proxy_type
	{
		private unsafe ErrorHandlingPage* m_p_native_target;

		public unsafe delegate_proxy_type(ErrorHandlingPage* pNativeTarget)
		{
			m_p_native_target = pNativeTarget;
		}

		public unsafe void detach()
		{
			m_p_native_target = null;
		}

		public unsafe void OnPropertiesChanged(object arg0, EventArgs arg1)
		{
			ErrorHandlingPage* ptr = m_p_native_target;
			if (ptr == null)
			{
				throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
			}
			Module1.zng(ptr, arg0, arg1);
		}
	}
}
