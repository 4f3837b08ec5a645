// Stand-in for the LZMA SDK's SevenZipHelper, which no package registry serves: the two members
// that CpCookiesLzma calls, handing the LZMA work on to SharpCompress's LzmaStream.
// Format: the 5 LZMA property bytes, the uncompressed length as 8 little-endian bytes, the LZMA data.
using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
    public static class SevenZipHelper
    {
        public static byte[] Compress(byte[] inputBytes)
        {
            MemoryStream output = new MemoryStream();
            using (LzmaStream lzma = new LzmaStream(new LzmaEncoderProperties(), false, output))
            {
                output.Write(lzma.Properties, 0, lzma.Properties.Length);
                output.Write(BitConverter.GetBytes((long)inputBytes.Length), 0, 8);
                lzma.Write(inputBytes, 0, inputBytes.Length);
            }
            return output.ToArray();
        }

        public static byte[] Decompress(byte[] inputBytes)
        {
            byte[] properties = new byte[5];
            Array.Copy(inputBytes, properties, 5);
            long length = BitConverter.ToInt64(inputBytes, 5);
            MemoryStream input = new MemoryStream(inputBytes, 13, inputBytes.Length - 13);
            byte[] output = new byte[length];
            using (LzmaStream lzma = new LzmaStream(properties, input, input.Length, length))
            {
                int read = 0;
                while (read < length)
                {
                    int n = lzma.Read(output, read, (int)(length - read));
                    if (n == 0) break;
                    read += n;
                }
            }
            return output;
        }
    }
}
