/*
 * Builds salted SHA-256 password hashes as strings. The password's ASCII bytes are followed by the
 * 16 bytes of a per-user Guid and hashed, and the 32-byte digest is turned back into a string with
 * ASCII decoding so it can be compared with a stored password string.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace CMS.Business.Util
{
    /// <summary>
    /// Security utitility to salt a given password with a 128bit guid
    /// </summary>
    public class PasswordAuthenticationUtil
    {
        private static long SALT = 23891232L;

        public static string ComputeSaltedHash(string pass, Guid salt)
        {
            ASCIIEncoding cd = new ASCIIEncoding();

            byte[] prependBytes = cd.GetBytes(pass);
            byte[] appendBytes = salt.ToByteArray();
            // For a 3-character password the buffer is 3 + 16 = 19 bytes, with the password first
            // and the Guid bytes after it.
            byte[] saltedPassBytes = new byte[prependBytes.Length + appendBytes.Length];
            Array.Copy(prependBytes, 0, saltedPassBytes, 0, prependBytes.Length);
            Array.Copy(appendBytes, 0, saltedPassBytes, prependBytes.Length, appendBytes.Length);

            SHA256 sha256 = SHA256.Create();
            var passwordHash = sha256.ComputeHash(saltedPassBytes);
            return cd.GetString(passwordHash);
        }

        public static string ComputedSaltedHashForBytes(byte[] hashBytes)
        {
            ASCIIEncoding cd = new ASCIIEncoding();
            return cd.GetString(hashBytes);
        }
    }
}
