/*
 * These tests check text and barcode helpers: computing and validating UPC-A check digits,
 * wrapping text at a width, and starting new lines at chosen characters.
 */
using System.Collections.Generic;
using Xunit;

namespace LabelConnector.Tests
{
    public class DrawingHelperTests
    {
        private readonly clsTemplateLabelXmlwork work = new clsTemplateLabelXmlwork();

        [Theory]
        [InlineData("03600029145", "2")]
        [InlineData("00000000000", "0")]
        public void UPCDigit_IsAppendedToElevenDigits(string code, string digit)
        {
            // GetUPCDigit reports under "Digit" whether it supplied a digit.
            var flags = new Dictionary<string, bool>();
            Assert.Equal(digit, work.GetUPCDigit(code, flags));
            Assert.True(flags["Digit"]);
            Assert.True(work.ValidateChecksumDigit(code + digit));
        }

        [Theory]
        [InlineData("036000291452", true)]
        [InlineData("036000291453", false)]
        [InlineData("03600029145A", false)]
        [InlineData(null, false)]
        public void UPCDigit_OtherCodesGetNoneAndMustCarryAValidOne(string code, bool valid)
        {
            // The flag starts true so the test shows it is cleared for twelve digits, a letter or
            // null.
            var flags = new Dictionary<string, bool> { { "Digit", true } };
            Assert.Equal("", work.GetUPCDigit(code, flags));
            Assert.False(flags["Digit"]);
            Assert.Equal(valid, work.ValidateChecksumDigit(code));
        }

        [Fact]
        public void WordWrap_BreaksAtSpacesWithinTheWidthAndSplitsLongWords()
        {
            // Width 7 puts each word on its own line, width 11 fits two words, a word longer than
            // 5 is cut at 5, and an existing "\n" becomes "\r\n".
            Assert.Equal("Blue\r\nwidget\r\nsmall", work.WordWrap("Blue widget small", 7, 10));
            Assert.Equal("Blue widget\r\nsmall", work.WordWrap("Blue widget small", 11, 10));
            Assert.Equal("ABCDE\r\nFGH x", work.WordWrap("ABCDEFGH x", 5, 10));
            Assert.Equal("one\r\ntwo three", work.WordWrap("one\ntwo three", 0, 10));
        }

        [Fact]
        public void LineBreakByChar_StartsALineAtEachBreakCharacter()
        {
            // Each break character is replaced by "\r\n", so a trailing break leaves a trailing
            // "\r\n".
            Assert.Equal("first\r\nsecond\r\n", work.LineBreakByChar("first\r\nsecond\n", "\n", 10));
            Assert.Equal("12\r\n34\r\n5", work.LineBreakByChar("12-34/5", "-/", 10));
        }
    }
}
