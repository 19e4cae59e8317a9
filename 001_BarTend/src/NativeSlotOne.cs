/*
 * Declares a native value type with one static Assign method taking two pointers to it.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;

[DebugInfoInPDB]
[MiscellaneousBits(64)]
[NativeCppClass]
internal struct NativeSlotOne
{
	[SpecialName]
	public unsafe static void Assign(NativeSlotOne* b, NativeSlotOne* d)
	{
	}
}
