/*
 * Calls Module1's text helpers through native strings that NativeText.From allocates and each test
 * frees. The helpers cover format-specifier detection, date format conversion, culture-aware
 * number parsing and named document metadata entries.
 */
using System.Collections.Generic;
using Xunit;

// Module1: format and data helpers over the host's strings, and the document metadata.
public unsafe class Module1FormatTests
{
    /// <summary>
    /// Both native strings are passed by address and freed once the result has been read.
    /// </summary>
    static bool HasFormatSpecifier(string format, string specifiers)
    {
        NativeStringRef formatText = NativeText.From(format), specifierText = NativeText.From(specifiers);
        bool found = Module1.HasFormatSpecifier(&formatText, &specifierText);
        NativeText.Free(ref formatText);
        NativeText.Free(ref specifierText);
        return found;
    }

    /// <summary>
    /// The callback gets its own copy of the native string and takes that copy's address. The
    /// finally frees the text even when the call throws.
    /// </summary>
    static T WithText<T>(string text, System.Func<NativeStringRef, T> call)
    {
        NativeStringRef native = NativeText.From(text);
        try { return call(native); }
        finally { NativeText.Free(ref native); }
    }

    [Fact]
    public void AFormatSpecifierCountsOnlyOutsideQuotesAndEscapes()
    {
        Assert.True(HasFormatSpecifier("dd/MM", "d"));
        Assert.True(HasFormatSpecifier("'at' h", "h"));
        // A quoted 'd' and a backslash-escaped \d do not count. An unclosed quote hides everything
        // after it, and an empty format has no specifier.
        Assert.False(HasFormatSpecifier("'d' \\d", "d"));
        Assert.False(HasFormatSpecifier("'unclosed d", "d"));
        Assert.False(HasFormatSpecifier("", "d"));
    }

    [Fact]
    public void DateFormatLettersAreReadAsCustomOrStandardPatterns()
    {
        // A lone d or M gets a % prefix: d gives %d. A leading @ is dropped: @d gives d and @T
        // gives T. D, longer patterns and null come back unchanged.
        Assert.Equal("%d", Module1.ConvertDateFormatSpecifier("d"));
        Assert.Equal("%M", Module1.ConvertDateFormatSpecifier("M"));
        Assert.Equal("d", Module1.ConvertDateFormatSpecifier("@d"));
        Assert.Equal("T", Module1.ConvertDateFormatSpecifier("@T"));
        Assert.Equal("D", Module1.ConvertDateFormatSpecifier("D"));
        Assert.Equal("dd.MM", Module1.ConvertDateFormatSpecifier("dd.MM"));
        Assert.Null(Module1.ConvertDateFormatSpecifier(null));
    }

    [Fact]
    public void NumbersParseInTheGivenCultureAndFailToZero()
    {
        // 1031 and 1033 are Windows locale IDs. In German, "1.234,5" reads as 1234.5. Unparsable
        // text and an unknown locale ID both give 0.
        Assert.Equal(1234.5, WithText("1.234,5", text => Module1.ParseCultureDouble(&text, 1031)));
        Assert.Equal(0d, WithText("twelve", text => Module1.ParseCultureDouble(&text, 1033)));
        Assert.Equal(0d, WithText("1.5", text => Module1.ParseCultureDouble(&text, 999999)));
        // A parenthesised amount with a thousands separator parses; a second decimal point fails.
        Assert.True(WithText("(1,000.25)", text => Module1.TryParseDecimal(&text)));
        Assert.False(WithText("1.0.0", text => Module1.TryParseDecimal(&text)));
    }

    [Fact]
    public void MetadataEntriesAreSetAndOverwrittenByName()
    {
        DocumentMetadata slot = default;
        // Fills a slot owned by the caller. DisposeDocumentMetadata releases it at the end.
        Module1.AllocDocumentMetadata(&slot);
        NativeStringRef author = NativeText.From("Author"), title = NativeText.From("Title"), ann = NativeText.From("Ann"), labels = NativeText.From("Labels");
        Assert.True(Module1.SetMetadataEntry(&slot, &author, &ann));
        // Writing Author again replaces Ann with Bob, so the result holds one entry per name.
        Module1.SetMetadataString(&slot, &author, "Bob");
        Module1.SetMetadataEntry(&slot, &title, &labels);
        Dictionary<string, string> entries = Module1.GetDocumentMetadata((DocumentMetadataHandle*)&slot);
        Assert.Equal(new Dictionary<string, string> { ["Author"] = "Bob", ["Title"] = "Labels" }, entries);
        Module1.DisposeDocumentMetadata(&slot);
        // Each element is copied first because a foreach iteration variable cannot be passed by
        // ref.
        foreach (NativeStringRef text in new[] { author, title, ann, labels })
        {
            NativeStringRef copy = text;
            NativeText.Free(ref copy);
        }
    }
}
