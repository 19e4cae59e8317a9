// Stand-in for the native host's opaque ClrDatabaseConversionSupport types that 001 names (plain structs; the host owns their real layout).
namespace ClrDatabaseConversionSupport
{
    public unsafe struct ColumnNameType { fixed byte _[8]; }
    public enum LastKnownSchemaQuoteType { Brackets }
}
