/*
 * Routes three managed callbacks, each returning a value, into a native DataSourceDataTypePage
 * through a proxy that stores a raw pointer to it. Every handler rejects a cleared pointer with
 * ArgumentNullException. Otherwise it returns whatever the matching Module1 function gives back
 * for the pointer, sender and arguments. The constructor sets the pointer and detach clears it.
 */
using Microsoft.VisualC;
using Seagull.Data.Formatting;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[UnsafeValueType]
[DebugInfoInPDB]
[NativeCppClass]
[MiscellaneousBits(64)]
[StructLayout(LayoutKind.Sequential, Size = 840)]
internal struct DataSourceDataTypePage
{
	/// <summary>
	/// Only 8 bytes are named; the declared size of 840 keeps the native object's full footprint
	/// opaque.
	/// </summary>
	private long nativeData;

	public class delegate_proxy_type
	{
		private unsafe DataSourceDataTypePage* m_p_native_target;

		public unsafe delegate_proxy_type(DataSourceDataTypePage* pNativeTarget)
		{
			m_p_native_target = pNativeTarget;
		}

		public unsafe void detach()
		{
			m_p_native_target = null;
		}

		/// <summary>
		/// Both the bool argument and the result are marshalled as a single byte, so they match a
		/// one-byte native bool.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool OnDataTypePropertyChanged(object arg0, [MarshalAs(UnmanagedType.U1)] bool arg1)
		{
			DataSourceDataTypePage* ptr = m_p_native_target;
			if (ptr == null)
			{
				throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
			}
			return Module1.abie(ptr, arg0, arg1);
		}

		public unsafe string OnGetLegacyDateTimeFormatString(object arg0, LegacyFormatterEventArgs arg1)
		{
			DataSourceDataTypePage* ptr = m_p_native_target;
			if (ptr == null)
			{
				throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
			}
			return Module1.abif(ptr, arg0, arg1);
		}

		public unsafe DateTimePatternList OnGetLegacyPatternList(object arg0, LegacyFormatterEventArgs arg1)
		{
			DataSourceDataTypePage* ptr = m_p_native_target;
			if (ptr == null)
			{
				throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
			}
			return Module1.abig(ptr, arg0, arg1);
		}
	}
}
