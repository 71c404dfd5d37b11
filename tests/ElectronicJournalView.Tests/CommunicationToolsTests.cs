/*
 * Checks CommunicationTools' conversions: bytes to strings with one character per byte and back,
 * bytes to spaced hex, Unicode text to the bytes of a register code page, and numeric status codes
 * to messages in a chosen language.
 */
using System;
using System.Linq;
using ObviRo;
using Xunit;

namespace ElectronicJournalView.Tests
{
    public class CommunicationToolsTests
    {
        [Fact]
        public void BytesRoundTripThroughEightBitStringsAndHex()
        {
            // All 256 byte values, so the round trip covers every value and the string must hold
            // exactly one character per byte.
            byte[] all = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
            string text = CommunicationTools.byteArrayToString(all);

            Assert.Equal(256, text.Length);
            Assert.Equal(all, CommunicationTools.stringToByteArray(text));
            Assert.Equal("\u00e4", CommunicationTools.byteToString(0xE4));
            // Each byte becomes two upper-case hex digits followed by a space, including after the
            // last byte.
            Assert.Equal("0A FF ", CommunicationTools.ByteArrayToHexString(new byte[] { 0x0A, 0xFF }));
            // Characters above 255 are no single byte.
            Assert.Throws<OverflowException>(() => CommunicationTools.stringToByteArray("\u20ac"));
        }

        [Theory]
        [InlineData(CommunicationTools.CodePageType.WE, "\u20ac", 0x80)]
        [InlineData(CommunicationTools.CodePageType.CE, "\u0141", 0xA3)]
        [InlineData(CommunicationTools.CodePageType.BA, "\u0100", 0xC2)]
        [InlineData(CommunicationTools.CodePageType.GR, "\u03a9", 0xD9)]
        [InlineData(CommunicationTools.CodePageType.ARA, "\u0639", 0xDA)]
        [InlineData(CommunicationTools.CodePageType.CYS, "\u0416", 0xC6)]
        [InlineData(CommunicationTools.CodePageType.HE, "\u05d0", 0xE0)]
        [InlineData((CommunicationTools.CodePageType)99, "\u20ac", 0x80)]
        public void TextIsEncodedInTheRegistersCodePage(CommunicationTools.CodePageType codePage, string text, int expected)
        {
            // The leading ASCII 'A' must stay a single byte ahead of the code-page character; the
            // undefined code page 99 gives the same euro byte as WE.
            Assert.Equal(new byte[] { (byte)'A', (byte)expected }, CommunicationTools.unicodeStringToASCIIByteArray("A" + text, codePage));
        }

        [Fact]
        public void CharactersOutsideTheCodePageBecomeTheFallbackCharacter()
        {
            // A CJK character has no byte in WE and becomes a question mark instead of raising an
            // error.
            Assert.Equal(new byte[] { (byte)'?' }, CommunicationTools.unicodeStringToASCIIByteArray("\u4e2d", CommunicationTools.CodePageType.WE));
        }

        [Theory]
        [InlineData(2, CommunicationTools.Language.GERMAN, "Ungültige Zeit")]
        [InlineData(88, CommunicationTools.Language.ENGLISH, "LOG Card Full")]
        [InlineData(89, CommunicationTools.Language.ENGLISH, "Unknown status code: 89")]
        [InlineData(-1, CommunicationTools.Language.GERMAN, "Unbekannter Statuscode: -1")]
        [InlineData(2, (CommunicationTools.Language)7, "Invalid Status")]
        public void StatusCodesBecomeMessages(int code, CommunicationTools.Language language, string expected)
        {
            // Codes with no message, such as 89 and -1, give a text naming the code; the undefined
            // language 7 falls back to the English message.
            Assert.Equal(expected, CommunicationTools.convertErrorCodeToString(code, language));
        }
    }
}
