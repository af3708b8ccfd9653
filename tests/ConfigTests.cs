/*
 * Checks the LZMA helper behind config.txt and the key: its output is Base64 of an LZMA-alone
 * stream, and decodekey yields an empty SerialNo for text that is not a key.
 */
using System;
using Xunit;

namespace XMLBHYT.Tests
{
    /// <summary>
    /// The LZMA text that config.txt and the registration key are written in, and the decoding of
    /// a key.
    /// </summary>
    public class ConfigTests
    {
        [Fact]
        public void LzmaTextRoundTripsWithItsHeader()
        {
            string text = string.Concat(System.Linq.Enumerable.Repeat("Bệnh viện Đa khoa tỉnh – kiểm tra hồ sơ XML; ", 40));
            string compressed = CompressString.LZMACompress(text);
            byte[] bytes = Convert.FromBase64String(compressed);
            // The five property bytes come first, then the UTF-8 length of the input as a 64-bit
            // number at offset 5.
            Assert.Equal(System.Text.Encoding.UTF8.GetByteCount(text), BitConverter.ToInt64(bytes, 5));
            Assert.True(bytes.Length < System.Text.Encoding.UTF8.GetByteCount(text) / 4);
            Assert.Equal(text, CompressString.LZMADecompress(compressed));
        }

        [Fact]
        public void TextThatIsNotAKeyGivesAnEmptyHardDrive()
        {
            Assert.True(String.IsNullOrWhiteSpace(CompressString.decodekey("không phải key").SerialNo));
            // Valid LZMA around unfinished JSON still decodes to no serial number.
            Assert.True(String.IsNullOrWhiteSpace(CompressString.decodekey(CompressString.LZMACompress("{\"macskcb\":\"40021\"")).SerialNo));
        }
    }
}
