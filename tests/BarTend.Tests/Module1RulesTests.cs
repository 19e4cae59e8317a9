/*
 * Checks small Module1 rules: grid view code mapping, the tri-state check merge, the two data type
 * lists, script error codes, print quantity forwarding, window hook answers, table cell line
 * widths and result-code handling. Several tests write Module1's shared static state and read it
 * back. That state includes the pending copies, the table line dictionaries and
 * SerializationForm.FirstSerializationForm.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BarTender.Managed.GlobalData;
using BarTender.Managed.Serialization;
using Seagull.Editors.Script;
using Seagull.Forms.Controls;
using Xunit;

// Module1: the small rules the host calls.
public unsafe class Module1RulesTests
{
    [Fact]
    public void GridViewCodesRoundTripAndUnknownOnesAreNone()
    {
        // Codes 0 to 5 map to a grid view type and back unchanged. 5 is Barcode, and 6 and -1 map
        // to None.
        for (int code = 0; code <= 5; code++)
        {
            Assert.Equal(code, Module1.ToGridViewIndex(Module1.ToGridViewType(code)));
        }
        Assert.Equal(GridViewType.Barcode, Module1.ToGridViewType(5));
        Assert.Equal(GridViewType.None, Module1.ToGridViewType(6));
        Assert.Equal(GridViewType.None, Module1.ToGridViewType(-1));
    }

    [Fact]
    public void TheTriStateCheckMergesSettingsUntilTheyDisagree()
    {
        var mixed = ErrorActionsSupplementary.ErrorActionsStateEnum.Mixed;
        var unknown = ErrorActionsSupplementary.ErrorActionsStateEnum.Unknown;
        // The value 2 serves as a state that is neither Mixed nor Unknown.
        var known = (ErrorActionsSupplementary.ErrorActionsStateEnum)2;
        // Unknown or Mixed always gives Indeterminate. With a known state, (CheckState)(-1) acts
        // as no value yet, so the first flag sets it: true gives Checked. A flag that disagrees
        // with the current check gives Indeterminate.
        Assert.Equal(CheckState.Indeterminate, Module1.ComputeTriStateCheck(null, CheckState.Checked, true, unknown));
        Assert.Equal(CheckState.Indeterminate, Module1.ComputeTriStateCheck(null, CheckState.Checked, true, mixed));
        Assert.Equal(CheckState.Checked, Module1.ComputeTriStateCheck(null, (CheckState)(-1), true, known));
        Assert.Equal(CheckState.Unchecked, Module1.ComputeTriStateCheck(null, CheckState.Unchecked, false, known));
        Assert.Equal(CheckState.Indeterminate, Module1.ComputeTriStateCheck(null, CheckState.Checked, false, known));
    }

    [Fact]
    public void DataTypesAreSupportedAndUnsupportedByTwoSeparateLists()
    {
        // 28 is on both lists and 23 and 27 are on neither, so each check is not the other's
        // opposite.
        Assert.True(Module1.IsSupportedDataType(3) && Module1.IsSupportedDataType(16) && Module1.IsSupportedDataType(19) && Module1.IsSupportedDataType(28));
        Assert.False(Module1.IsSupportedDataType(2) || Module1.IsSupportedDataType(17) || Module1.IsSupportedDataType(29));
        Assert.False(Module1.IsUnsupportedDataType(23) || Module1.IsUnsupportedDataType(27) || Module1.IsUnsupportedDataType(30));
        Assert.True(Module1.IsUnsupportedDataType(22) && Module1.IsUnsupportedDataType(28) && Module1.IsUnsupportedDataType(31));
    }

    [Fact]
    public void AScriptErrorCodeFollowsTheFirstItemTypeFlagFound()
    {
        // Item types are bit flags, and the first flag found in a fixed order decides the code. 64
        // wins over 1024, 1024 over 512, and 4096 over 16. Type 1 alone gives 1741.
        int Code(int itemType) => Module1.GetScriptErrorCode(null, (ScriptDocumentItem.ScriptDocumentItemType)itemType);
        Assert.Equal(64123, Code(64 | 1024));
        Assert.Equal(64127, Code(1024 | 512));
        Assert.Equal(64125, Code(512));
        Assert.Equal(64124, Code(4096 | 16));
        Assert.Equal(64128, Code(16));
        Assert.Equal(1741, Code(1));
    }

    [Fact]
    public void APrintQuantityReachesTheOpenSerializationForm()
    {
        // Resets the shared pending values so earlier runs leave nothing behind.
        Module1.PendingIdenticalCopies = Module1.PendingSerializedCopies = 0;
        Module1.PendingQuantityChanged = false;
        // With no SerializationForm open, nothing is recorded.
        Module1.ApplyPrintQuantity(null, 0, 5);
        Assert.False(Module1.PendingQuantityChanged);

        SerializationForm.FirstSerializationForm = new SerializationForm();
        try
        {
            // The second argument picks the count: 0 for identical copies, 1 for serialized
            // copies. A selector of 3 or a quantity of 0 changes nothing, so only (0, 5) and (1,
            // 7) set the flag.
            Module1.ApplyPrintQuantity(null, 3, 5);
            Module1.ApplyPrintQuantity(null, 0, 0);
            Assert.False(Module1.PendingQuantityChanged);
            Module1.ApplyPrintQuantity(null, 0, 5);
            Module1.ApplyPrintQuantity(null, 1, 7);
            Assert.True(Module1.PendingQuantityChanged);
            Assert.Equal(5, Module1.PendingIdenticalCopies);
            Assert.Equal(7, Module1.PendingSerializedCopies);
        }
        finally
        {
            // Clears the static form even when an assertion fails, so no other test finds it open.
            SerializationForm.FirstSerializationForm = null;
        }
    }

    [Fact]
    public void WindowHooksAndMessagesAnswerAsTheHostExpects()
    {
        bool handled = false;
        // Message 256 passes through with a zero result and handled left false. Message 135 is
        // handled and answers 137.
        Assert.Equal(IntPtr.Zero, Module1.WPFKeyInputHook(IntPtr.Zero, 256, IntPtr.Zero, IntPtr.Zero, ref handled));
        Assert.False(handled);
        Assert.Equal((IntPtr)137, Module1.WPFKeyInputHook(IntPtr.Zero, 135, IntPtr.Zero, IntPtr.Zero, ref handled));
        Assert.True(handled);
        // The host's message box gives no answer that closes the range dialog.
        Assert.Equal(3, Module1.ShowNumericRangeError(null, 1, 2));
    }

    /// <summary>
    /// Returns the border and separator widths as one pair, so a single assertion covers both.
    /// </summary>
    static (int Border, int Separator) CellLineWidths(TableView* table, int row, int column) => (Module1.GetCellBorderWidth(table, row, column), Module1.GetCellSeparatorWidth(table, row, column));

    [Fact]
    public void ACellTakesHalfItsOnlyLineOnEachAxis()
    {
        TableView table = default;
        IntPtr t = (IntPtr)(&table);
        // The dictionaries are keyed by table address, row and column. The expected values fit a
        // rule where a cell with exactly one line on each axis gets half of each width, by integer
        // division. Cell 1,1 gets 7 / 2 = 3 and 5 / 2 = 2, and cell 1,2 gets 4 / 2 = 2. Two lines
        // or none on either axis give (0, 0).
        Module1.HorizontalTableLines[(t, 0, 1)] = Module1.NewLineStyle(7);
        Module1.HorizontalTableLines[(t, 1, 2)] = Module1.NewLineStyle(4);
        Module1.VerticalTableLines[(t, 1, 1)] = Module1.NewLineStyle(5);
        Assert.Equal((3, 2), CellLineWidths(&table, 1, 1));
        Assert.Equal((2, 2), CellLineWidths(&table, 1, 2));
        // Cell 2,1 has no horizontal line.
        Assert.Equal((0, 0), CellLineWidths(&table, 2, 1));
        // Both horizontal lines of cell 1,1; cell 2,1 has one horizontal line and no vertical one.
        Module1.HorizontalTableLines[(t, 1, 1)] = Module1.NewLineStyle(9);
        Assert.Equal((0, 0), CellLineWidths(&table, 1, 1));
        Assert.Equal((0, 0), CellLineWidths(&table, 2, 1));
    }

    [Fact]
    public void RuntimeResultCodesBecomeExceptions()
    {
        byte[] source = { 1, 2, 3, 4 };
        byte[] target = new byte[4];
        // Pinned handles keep both buffers at fixed addresses. The lambdas receive IntPtr copies
        // and cast them back.
        GCHandle sourceHandle = GCHandle.Alloc(source, GCHandleType.Pinned), targetHandle = GCHandle.Alloc(target, GCHandleType.Pinned);
        byte* from = (byte*)sourceHandle.AddrOfPinnedObject(), to = (byte*)targetHandle.AddrOfPinnedObject();
        IntPtr fromAddress = (IntPtr)from, toAddress = (IntPtr)to;
        Module1.CopyMemorySafe(to, 4, from, 4);
        // A destination size below the source count (2 < 4) throws ArgumentException, as does a
        // null destination; equal sizes copy.
        Assert.Throws<ArgumentException>(() => Module1.CopyMemorySafe((void*)toAddress, 2, (void*)fromAddress, 4));
        Assert.Throws<ArgumentException>(() => Module1.CopyMemorySafe(null, 4, (void*)fromAddress, 4));
        Module1.SafeMemoryMove(to, 4, from, 4);
        // SafeMemoryMove rejects a null source.
        Assert.Throws<ArgumentException>(() => Module1.SafeMemoryMove((void*)fromAddress, 4, null, 1));
        sourceHandle.Free();
        targetHandle.Free();
        // The out-of-memory HRESULT 0x8007000E becomes OutOfMemoryException. 0x80004005 becomes a
        // COMException whose ErrorCode is that same value.
        Assert.Throws<OutOfMemoryException>(() => Module1.ThrowIfFailed(unchecked((int)0x8007000E)));
        Assert.Equal(unchecked((int)0x80004005), Assert.Throws<COMException>(() => Module1.ThrowIfFailed(unchecked((int)0x80004005))).ErrorCode);
    }
}
