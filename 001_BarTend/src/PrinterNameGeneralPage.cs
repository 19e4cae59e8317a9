/*
 * Sends two managed events into a native PrinterNameGeneralPage through a proxy that stores a raw
 * pointer to it. OnSourceChanged passes the pointer, sender and arguments to Module1.aacs, and
 * OnDatabaseFieldChanged passes them to Module1.aact. After detach clears the pointer, both
 * handlers throw ArgumentNullException instead.
 */
using Microsoft.VisualC;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[UnsafeValueType]
[DebugInfoInPDB]
[NativeCppClass]
[MiscellaneousBits(64)]
[StructLayout(LayoutKind.Sequential, Size = 824)]
internal struct PrinterNameGeneralPage
{
	/// <summary>
	/// The named field covers 8 of the 824 reserved bytes; the rest stays opaque.
	/// </summary>
	private long nativeData;

	public class delegate_proxy_type
	{
		private unsafe PrinterNameGeneralPage* m_p_native_target;

		public unsafe delegate_proxy_type(PrinterNameGeneralPage* pNativeTarget)
		{
			m_p_native_target = pNativeTarget;
		}

		public unsafe void detach()
		{
			m_p_native_target = null;
		}

		public unsafe void OnSourceChanged(object arg0, EventArgs arg1)
		{
			PrinterNameGeneralPage* ptr = m_p_native_target;
			if (ptr == null)
			{
				throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
			}
			Module1.aacs(ptr, arg0, arg1);
		}

		/// <summary>
		/// Uses the same pointer check as OnSourceChanged, so both fail in the same way after
		/// detach.
		/// </summary>
		public unsafe void OnDatabaseFieldChanged(object arg0, EventArgs arg1)
		{
			PrinterNameGeneralPage* ptr = m_p_native_target;
			if (ptr == null)
			{
				throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
			}
			Module1.aact(ptr, arg0, arg1);
		}
	}
}
