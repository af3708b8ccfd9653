/*
 * Holds a user's fields as plain settable properties and provides sha256, which hashes a string to
 * lowercase hex.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace XMLBHYT
{
    public class tb_user
    {
        public int nhanvienid { get; set; }

        public string hovaten { get; set; }

        public string cmnd_number { get; set; }

        public string nhanviencode { get; set; }

        public string nhanviencode_byt { get; set; }

        public int departmentid { get; set; }

        public string nhanvienname { get; set; }

        public string departmentname { get; set; }

        public string nhanvienpassword_sha256 { get; set; }

        public string listphongchucnang { get; set; }

        public static string sha256(string randomString)
        {
            var crypt = new SHA256Managed();
            string hash = String.Empty;
            // Encoding.ASCII turns each non-ASCII character into '?', so two inputs that differ
            // only in such characters hash alike; a null input makes GetBytes throw.
            byte[] crypto = crypt.ComputeHash(Encoding.ASCII.GetBytes(randomString));
            foreach (byte theByte in crypto)
            {
                // Each of the 32 hash bytes becomes two lowercase hex digits (byte 10 becomes
                // "0a"), giving a 64-character string.
                hash += theByte.ToString("x2");
            }
            return hash;
        }
    }
}
