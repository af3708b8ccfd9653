using System;
using System.IO;
using Xunit;

namespace XMLBHYT.Tests
{
    /// <summary>
    /// config.txt as CommandSaveConfig and CommandRegister write it, and the key check of
    /// CommandRegister.
    /// </summary>
    public class ConfigTests
    {
        [Fact]
        public void TheShippedConfigHoldsTheLocalSettings()
        {
            ApplicationConfigs configs = System.Text.Json.JsonSerializer.Deserialize<ApplicationConfigs>(CompressString.LZMADecompress(File.ReadAllText("config.txt")));
            Assert.Equal("127.0.0.1", configs.Host);
            Assert.Equal("5432", configs.Port);
            Assert.Equal("xmlbhyt", configs.Database);
            Assert.Equal("http://127.0.0.1:5115", configs.Api115);
            Assert.Equal("http://127.0.0.1:5115", configs.Egw);
            Assert.Null(configs.RegistrationKey);
        }

        [Fact]
        public void LzmaTextRoundTripsWithItsHeader()
        {
            string text = string.Concat(System.Linq.Enumerable.Repeat("Bệnh viện Đa khoa tỉnh – kiểm tra hồ sơ XML; ", 40));
            string compressed = CompressString.LZMACompress(text);
            byte[] bytes = Convert.FromBase64String(compressed);
            Assert.Equal(System.Text.Encoding.UTF8.GetByteCount(text), BitConverter.ToInt64(bytes, 5));
            Assert.True(bytes.Length < System.Text.Encoding.UTF8.GetByteCount(text) / 4);
            Assert.Equal(text, CompressString.LZMADecompress(compressed));
        }

        [Fact]
        public void TextThatIsNotAKeyGivesAnEmptyHardDrive()
        {
            Assert.True(String.IsNullOrWhiteSpace(CompressString.decodekey("không phải key").SerialNo));
            Assert.True(String.IsNullOrWhiteSpace(CompressString.decodekey(CompressString.LZMACompress("{\"macskcb\":\"40021\"")).SerialNo));
        }
    }
}
