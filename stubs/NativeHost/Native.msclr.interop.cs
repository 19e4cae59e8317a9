// Stand-in for the native host's opaque msclr.interop types that 001 names (plain structs; the host owns their real layout).
namespace msclr.interop
{
    public unsafe struct details
    {
        fixed byte _[8];
        public unsafe struct ManagedStringHandle { fixed byte _[8]; }
    }
}
