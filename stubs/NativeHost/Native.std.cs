// Stand-in for the native host's opaque std types that 001 names (plain structs; the host owns their real layout).
namespace std
{
    /// <summary>
    /// Every std struct here, nested ones included, stores only a private eight-byte fixed buffer,
    /// with no public fields or methods.
    /// </summary>
    public unsafe struct _Bool_struct { fixed byte _[8]; }
    public unsafe struct CopySharedDsMapPointer { fixed byte _[8]; }
    public unsafe struct MapNodeAllocator { fixed byte _[8]; }
    public unsafe struct MapTree
    {
        fixed byte _[8];
        public unsafe struct _Node { fixed byte _[8]; }
    }
    public unsafe struct NodeAllocator { fixed byte _[8]; }
    public unsafe struct NodeList
    {
        fixed byte _[8];
        public unsafe struct _Node { fixed byte _[8]; }
    }
    public unsafe struct SequenceIterator { fixed byte _[8]; }
    public unsafe struct SequenceNodeList { fixed byte _[8]; }
    public unsafe struct SequenceNodeListBase { fixed byte _[8]; }
    public unsafe struct StdBuffer { fixed byte _[8]; }
    public unsafe struct StdStringHolder { fixed byte _[8]; }
    public unsafe struct tr1
    {
        fixed byte _[8];
        public unsafe struct SharedObjectHolder { fixed byte _[8]; }
        public unsafe struct SharedPointerHolder { fixed byte _[8]; }
        public unsafe struct Tr1EntryContainer { fixed byte _[8]; }
        public unsafe struct SharedObjectState { fixed byte _[8]; }
        public unsafe struct SharedPointerState { fixed byte _[8]; }
        public unsafe struct Tr1EntryBase { fixed byte _[8]; }
    }
}
