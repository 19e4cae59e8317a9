/*
 * Sends two managed events into a native ListBoxPage through a proxy holding a raw pointer to it.
 * Each handler first checks the pointer and throws ArgumentNullException once detach has cleared
 * it. Otherwise each handler passes the pointer, sender and arguments to its own Module1 function.
 */
using Microsoft.VisualC;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[DebugInfoInPDB]
[MiscellaneousBits(64)]
[NativeCppClass]
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 704)]
internal struct ListBoxPage
{
	/// <summary>
	/// The named field covers 8 of the 704 reserved bytes; the rest stays opaque.
	/// </summary>
	private long nativeData;

	public class delegate_proxy_type
	{
		private unsafe ListBoxPage* m_p_native_target;

		public unsafe delegate_proxy_type(ListBoxPage* pNativeTarget)
		{
			m_p_native_target = pNativeTarget;
		}

		public unsafe void detach()
		{
			m_p_native_target = null;
		}

		public unsafe void OnPropertiesChanged(object arg0, EventArgs arg1)
		{
			ListBoxPage* ptr = m_p_native_target;
			if (ptr == null)
			{
				throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
			}
			Module1.abmn(ptr, arg0, arg1);
		}

		/// <summary>
		/// Uses the same pointer check as OnPropertiesChanged but passes on to Module1.abmo rather
		/// than abmn.
		/// </summary>
		public unsafe void OnListTypePropertyChanged(object arg0, EventArgs arg1)
		{
			ListBoxPage* ptr = m_p_native_target;
			if (ptr == null)
			{
				throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
			}
			Module1.abmo(ptr, arg0, arg1);
		}
	}
}
