using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Native location manager, seen from managed code only through pointers.
/// </summary>
[UnsafeValueType]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
[StructLayout(LayoutKind.Sequential)]
internal struct SLocationManager
{
	private long nativeData;

	/// <summary>
	/// Event sink proxy; the native object owns its lifetime and must call detach before it goes
	/// away.
	/// </summary>
	public class delegate_proxy_type
	{
		private unsafe SLocationManager* m_p_native_target;

		public unsafe delegate_proxy_type(SLocationManager* pNativeTarget)
		{
			m_p_native_target = pNativeTarget;
		}

		public unsafe void detach()
		{
			m_p_native_target = null;
		}
	}
}
