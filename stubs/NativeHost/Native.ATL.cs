// Stand-in for the native host's opaque ATL types that 001 names (plain structs; the host owns their real layout).
namespace ATL
{
    /// <summary>
    /// Every struct here, nested ones too, stores just a private eight-byte fixed buffer.
    /// </summary>
    public unsafe struct AnsiTempBuffer { fixed byte _[8]; }
    public unsafe struct bi { fixed byte _[8]; }
    public unsafe struct bp { fixed byte _[8]; }
    public unsafe struct BytecodeProgram
    {
        fixed byte _[8];
        public unsafe struct INSTRUCTION { fixed byte _[8]; }
    }
    public unsafe struct NativeBlockHandle { fixed byte _[8]; }
    public unsafe struct NativeBlockRef { fixed byte _[8]; }
    public unsafe struct NativeBufferSlot { fixed byte _[8]; }
    public unsafe struct NativeCharBuffer { fixed byte _[8]; }
    public unsafe struct NativeStringBuffer { fixed byte _[8]; }
    public unsafe struct NativeStringRef { fixed byte _[8]; }
    public unsafe struct RegexMatchSet
    {
        fixed byte _[8];
        public unsafe struct MatchGroup { fixed byte _[8]; }
    }
    public unsafe struct WideTempBuffer { fixed byte _[8]; }
}
