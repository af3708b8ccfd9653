// Stand-in for the LZMA SDK's SevenZip.Compression.LZMA coder, which is not served here: only the
// members that CompressString calls, with the work handed to SharpCompress's LZMA.
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
    public class Encoder
    {
        private readonly LzmaEncoderProperties properties = new LzmaEncoderProperties();

        /// <summary>
        /// Writes the 5 property bytes (lc/lp/pb and dictionary size) of the raw LZMA stream.
        /// </summary>
        public void WriteCoderProperties(Stream outStream)
        {
            using (LzmaStream probe = LzmaStream.Create(properties, false, Stream.Null))
            {
                outStream.Write(probe.Properties, 0, 5);
            }
        }

        /// <summary>
        /// Compresses inStream to its end into outStream as a raw LZMA stream; the sizes are not
        /// used, as with -1 in the SDK.
        /// </summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            using (LzmaStream lzma = LzmaStream.Create(properties, false, outStream))
            {
                inStream.CopyTo(lzma);
            }
        }
    }

    public class Decoder
    {
        private readonly SharpCompress.Compressors.LZMA.Decoder decoder = new SharpCompress.Compressors.LZMA.Decoder();

        public void SetDecoderProperties(byte[] properties) => decoder.SetDecoderProperties(properties);

        /// <summary>
        /// Decodes until outSize bytes have been written to outStream.
        /// </summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
            => decoder.Code(inStream, outStream, inSize, outSize, progress);
    }
}
