/*
 * Forwards two managed events, handled as ScriptEditor_LostFocus and ScriptEditor_DocumentChanged,
 * to a native ScriptPage through a proxy holding a raw pointer to it. Each handler throws
 * ArgumentNullException once detach has cleared the pointer. Otherwise it passes the pointer,
 * sender and arguments to Module1.aaop or aaoq.
 */
using Microsoft.VisualC;
using Seagull.Editors.Script;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[UnsafeValueType]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 1640)]
internal struct ScriptPage
{
	/// <summary>
	/// The named field covers 8 of the 1640 reserved bytes; the rest stays opaque.
	/// </summary>
	private long nativeData;

	public class delegate_proxy_type
	{
		private unsafe ScriptPage* m_p_native_target;

		public unsafe delegate_proxy_type(ScriptPage* pNativeTarget)
		{
			m_p_native_target = pNativeTarget;
		}

		public unsafe void detach()
		{
			m_p_native_target = null;
		}

		public unsafe void ScriptEditor_LostFocus(object arg0, EventArgs arg1)
		{
			ScriptPage* ptr = m_p_native_target;
			if (ptr == null)
			{
				throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
			}
			Module1.aaop(ptr, arg0, arg1);
		}

		/// <summary>
		/// Takes ScriptEditorEventArgs instead of plain EventArgs but guards the pointer the same
		/// way as the lost-focus handler.
		/// </summary>
		public unsafe void ScriptEditor_DocumentChanged(object arg0, ScriptEditorEventArgs arg1)
		{
			ScriptPage* ptr = m_p_native_target;
			if (ptr == null)
			{
				throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
			}
			Module1.aaoq(ptr, arg0, arg1);
		}
	}
}
