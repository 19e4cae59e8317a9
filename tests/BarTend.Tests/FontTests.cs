/*
 * Builds SDotNetFont values from a filled tagLOGFONTW, then checks their conversion to a WinForms
 * Font and their equality. Height, weight and face name take part in equality and quality does
 * not. "Microsoft Sans Serif" equals "MS Sans Serif", but not "Sans Serif".
 */
using System.Collections.Generic;
using System.Drawing;
using Xunit;

public class FontTests
{
    /// <summary>
    /// Copies the face name one character at a time into the fixed buffer. The rest of the buffer
    /// stays zero from default, which ends the name.
    /// </summary>
    private static unsafe SDotNetFont FontOf(string faceName, int height = -16, int weight = 400, byte italic = 0, byte quality = 0)
    {
        tagLOGFONTW logfont = default;
        logfont.lfHeight = height;
        logfont.lfWeight = weight;
        logfont.lfItalic = italic;
        logfont.lfQuality = quality;
        for (int i = 0; i < faceName.Length; i++)
            logfont.lfFaceName[i] = faceName[i];
        return new SDotNetFont(&logfont);
    }

    [Fact]
    public unsafe void FontFromLogfontConvertsToAWinFormsFont()
    {
        SDotNetFont font = FontOf("DejaVu Sans", -16, 700, 1);

        Assert.Equal("DejaVu Sans", font.lfFaceName);
        Assert.Equal(-16, font.lfHeight);
        Font converted = font.ToFont((nk*)null);
        // Weight 700 and italic 1 become Bold | Italic.
        Assert.Equal(FontStyle.Bold | FontStyle.Italic, converted.Style);
        Assert.Equal(10f, converted.SizeInPoints);
    }

    [Fact]
    public void FontsMatchOnRenderedFieldsAndTheMicrosoftToMsFaceNameRule()
    {
        Assert.True(FontOf("Microsoft Sans Serif").Equals(FontOf("MS Sans Serif")));
        // The HashSet lookup needs GetHashCode to follow the same face-name rule as Equals.
        Assert.Contains(FontOf("MS Sans Serif"), new HashSet<SDotNetFont> { FontOf("Microsoft Sans Serif") });
        Assert.True(FontOf("Arial", quality: 0).Equals(FontOf("Arial", quality: 4)));
        Assert.False(FontOf("Arial").Equals(FontOf("Arial", height: -12)));
        Assert.False(FontOf("Arial").Equals(FontOf("Arial", weight: 700)));
        Assert.False(FontOf("Microsoft Sans Serif").Equals(FontOf("Sans Serif")));
        SDotNetFont unnamed = FontOf("");
        // An unnamed font equals only its own instance: two fonts built separately with empty
        // names differ.
        Assert.False(unnamed.Equals(FontOf("")));
        Assert.True(unnamed.Equals(unnamed));
    }
}
