/*
 * Declares a native value type with one static Merge method taking two pointers to it.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;

[MiscellaneousBits(64)]
[DebugInfoInPDB]
[NativeCppClass]
internal struct NativeSlotThree
{
	[SpecialName]
	public unsafe static void Merge(NativeSlotThree* b, NativeSlotThree* d)
	{
	}
}
