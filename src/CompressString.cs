/*
 * Turns text into a Base64 string of LZMA-compressed UTF-8 bytes and back, and uses the reverse
 * path to read a HardDrive object from JSON. The compressed layout is 5 bytes of LZMA properties,
 * then the uncompressed length as 8 low-byte-first bytes, then the LZMA stream. LZMADecompress
 * reads exactly that layout, so the two methods must change together.
 */
using SevenZip.Compression.LZMA;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;


namespace XMLBHYT
{
    class CompressString
    {
        public static string LZMACompress(string text)
        {
            byte[] inputBytes = Encoding.UTF8.GetBytes(text);

            SevenZip.Compression.LZMA.Encoder encoder = new SevenZip.Compression.LZMA.Encoder();

            using (MemoryStream input = new MemoryStream(inputBytes))
            using (MemoryStream output = new MemoryStream())
            {
                encoder.WriteCoderProperties(output);
                // Writes input.Length low byte first; for 300 bytes of UTF-8 this gives 2C 01 00
                // 00 00 00 00 00.
                for (int i = 0; i < 8; i++)
                    output.WriteByte((byte)(input.Length >> (8 * i)));
                encoder.Code(input, output, -1, -1, null);

                return Convert.ToBase64String(output.ToArray());
            }
        }

        public static string LZMADecompress(string text)
        {
            byte[] inputBytes = Convert.FromBase64String(text);

            SevenZip.Compression.LZMA.Decoder decoder = new SevenZip.Compression.LZMA.Decoder();

            using (MemoryStream input = new MemoryStream(inputBytes))
            using (MemoryStream output = new MemoryStream())
            {
                byte[] properties = new byte[5];
                input.Read(properties, 0, 5);

                byte[] fileLengthBytes = new byte[8];
                input.Read(fileLengthBytes, 0, 8);
                // BitConverter reads in machine byte order, which matches the low-byte-first
                // header on little-endian systems; the value tells the decoder how many bytes to
                // produce.
                long fileLength = BitConverter.ToInt64(fileLengthBytes, 0);
                decoder.SetDecoderProperties(properties);
                decoder.Code(input, output, input.Length, fileLength, null);
                return Encoding.UTF8.GetString(output.ToArray());
            }
        }

        /// <summary>
        /// Any exception from Base64, LZMA or JSON is caught and a new HardDrive is returned, so
        /// callers get an object rather than an exception.
        /// </summary>
        public static HardDrive decodekey(string key)
        {
            try
            {
                var keygiaima = LZMADecompress(key);

                HardDrive hardDrive = JsonSerializer.Deserialize<HardDrive>(keygiaima);
                return hardDrive;
            }
            catch
            {
                return new HardDrive();
            }
        }
    }
}
