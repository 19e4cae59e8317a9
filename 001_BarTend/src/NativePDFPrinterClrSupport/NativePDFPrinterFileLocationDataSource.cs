/*
 * Lets two managed callbacks reach a native NativePDFPrinterFileLocationDataSource through a proxy
 * holding a raw pointer to it. Each handler throws ArgumentNullException when the pointer is null,
 * either because it was never set or because detach cleared it. Otherwise it forwards the pointer,
 * sender and arguments to a Module1 function. Neither handler returns a value.
 */
using Microsoft.VisualC;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NativePDFPrinterClrSupport
{
	[MiscellaneousBits(64)]
	[DebugInfoInPDB]
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	internal struct NativePDFPrinterFileLocationDataSource
	{
		/// <summary>
		/// The layout reserves 32 bytes, of which only the first 8 are named.
		/// </summary>
		private long nativeData;

		public class delegate_proxy_type
		{
			private unsafe NativePDFPrinterFileLocationDataSource* m_p_native_target;

			public unsafe delegate_proxy_type(NativePDFPrinterFileLocationDataSource* pNativeTarget)
			{
				m_p_native_target = pNativeTarget;
			}

			public unsafe void detach()
			{
				m_p_native_target = null;
			}

			public unsafe void GetDatabaseFieldNames(object arg0, EventArgs arg1)
			{
				NativePDFPrinterFileLocationDataSource* ptr = m_p_native_target;
				if (ptr == null)
				{
					throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
				}
				Module1.yon(ptr, arg0, arg1);
			}

			/// <summary>
			/// Uses the same null check as GetDatabaseFieldNames but forwards to Module1.yoo.
			/// </summary>
			public unsafe void GetNamedDataSources(object arg0, EventArgs arg1)
			{
				NativePDFPrinterFileLocationDataSource* ptr = m_p_native_target;
				if (ptr == null)
				{
					throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
				}
				Module1.yoo(ptr, arg0, arg1);
			}
		}
	}
}
