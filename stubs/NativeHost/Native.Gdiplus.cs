// Stand-in for the native host's opaque Gdiplus types that 001 names (plain structs; the host owns their real layout).
namespace Gdiplus
{
    public unsafe struct GraphicsPath { fixed byte _[8]; }
    public unsafe struct Matrix { fixed byte _[8]; }
}
