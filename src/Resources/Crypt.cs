/*
 * Two string hashes returned as hex text: SHA-256 and CRC-16.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace XMLBHYT.Resources
{
    public class Crypt
    {
        public static string sha256(string inputString)
        {
            SHA256Managed sha = new SHA256Managed();
            String hash = String.Empty;
            // Hashes the UTF-16 little-endian bytes of the string, not UTF-8, and returns 64
            // lowercase hex digits.
            byte[] hashValue = sha.ComputeHash(System.Text.Encoding.Unicode.GetBytes(inputString));
            foreach (byte x in hashValue)
            {
                hash += x.ToString("x2");
            }
            return hash;
        }

        public static string Crc16Ccitt(string inputString)
        {
            // CRC-16/CCITT-FALSE: polynomial 4129 (0x1021), start value 0xFFFF, no bit reflection
            // and no final XOR; characters outside ASCII become '?' before hashing. The standard
            // check string "123456789" gives "29B1".
            byte[] strtest = Encoding.ASCII.GetBytes(inputString);
            const ushort poly = 4129;
            ushort[] table = new ushort[256];
            ushort initialValue = 0xffff;
            ushort temp, a, checkSum;
            for (int i = 0; i < table.Length; i++)
            {
                temp = 0;
                a = (ushort)(i << 8);
                for (int j = 0; j < 8; j++)
                {
                    if (((temp ^ a) & 0x8000) != 0)
                    {
                        temp = (ushort)((temp << 1) ^ poly);
                    }
                    else
                    {
                        temp <<= 1;
                    }
                    a <<= 1;
                }
                table[i] = temp;
            }

            for (int i = 0; i < strtest.Length; i++)
            {
                // The high byte shifted down and XORed with the next input byte always lies in
                // 0–255, so it indexes the table directly.
                initialValue = (ushort)((initialValue << 8) ^ (table[((initialValue >> 8) ^ (0xff & strtest[i]))]));
            }
            checkSum = initialValue;
            return checkSum.ToString("X4");
        }
    }
}
