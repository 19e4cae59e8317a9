/*
 * Runs help text through ScriptAssistantDataFormatter with no document. $Key$ tokens found in the
 * managed strings are expanded and unknown ones kept. Each listed %...Stub% placeholder is
 * blanked, and TemplateObjectsStub stays.
 */
using BarTender.Managed;
using Xunit;

public unsafe class HelpTextTests
{
    static string Text(string help)
    {
        // The formatter reads the native string by pointer. The finally frees it even if
        // formatting throws.
        NativeStringRef data = NativeText.From(help);
        try
        {
            return new ScriptAssistantDataFormatter(null, &data, 0).GetText();
        }
        finally
        {
            NativeText.Free(ref data);
        }
    }

    [Fact]
    public void WithoutADocumentPlaceholdersAreBlankedAndKeysExpanded()
    {
        // Writes the key into the shared string table that the $HelpTextTitle$ token is expanded
        // from.
        ManagedStrings.GetAllStrings()["HelpTextTitle"] = "Script help";
        Assert.Equal("Script help: [][][][][][] $Unknown$ %BarTender_TemplateObjectsStub%",
            Text("$HelpTextTitle$: [%BarTender_DbFieldStub%][%BarTender_ReferenceFieldStub%][%BarTender_SharedDsStub%][%BarTender_ReferenceSharedDsStub%]" +
                 "[%BarTender_GlobalDataFieldStub%][%BarTender_ReferenceGlobalDataFieldStub%] $Unknown$ %BarTender_TemplateObjectsStub%"));
    }
}
