/*
 * Declares a native value type with one static Swap method taking two pointers to it.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;

[MiscellaneousBits(64)]
[DebugInfoInPDB]
[NativeCppClass]
internal struct NativeSlotTwo
{
	[SpecialName]
	public unsafe static void Swap(NativeSlotTwo* b, NativeSlotTwo* d)
	{
	}
}
