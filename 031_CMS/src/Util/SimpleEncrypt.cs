/*
 * Encrypts and decrypts text with TripleDES, where the key is the MD5 hash of the key string's
 * ASCII bytes. Both methods use ECB mode, treat text as UTF-8 and carry ciphertext as Base64.
 * Decrypt only recovers text made by Encrypt with the same key string. Errors come back as strings
 * rather than exceptions.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace CMS.Util
{
    public class SimpleEncrypt
    {
        public static string Encrypt(string strToEncrypt, string strKey)
        {
            try
            {
                TripleDESCryptoServiceProvider objDESCrypto = new TripleDESCryptoServiceProvider();
                MD5CryptoServiceProvider objHashMD5 = new MD5CryptoServiceProvider();
                byte[] byteHash, byteBuff;

                string strTempKey = strKey;
                byteHash = objHashMD5.ComputeHash(ASCIIEncoding.ASCII.GetBytes(strTempKey));
                objHashMD5 = null;
                // The 16-byte MD5 digest serves as a two-key TripleDES key.
                objDESCrypto.Key = byteHash;
                objDESCrypto.Mode = CipherMode.ECB; //CBC, CFB
                byteBuff = Encoding.UTF8.GetBytes(strToEncrypt);
                // Default PKCS7 padding fills whole 8-byte blocks, so a 5-byte input gives one
                // block, which is 12 Base64 characters.
                return Convert.ToBase64String(objDESCrypto.CreateEncryptor().TransformFinalBlock(byteBuff, 0, byteBuff.Length));
            }
            catch (Exception ex)
            {
                // Callers get this message as a normal return value, not an exception.
                return "Wrong Input. " + ex.Message;
            }
        }


        public static string Decrypt(string strEncrypted, string strKey)
        {
            try
            {
                TripleDESCryptoServiceProvider objDESCrypto = new TripleDESCryptoServiceProvider();
                MD5CryptoServiceProvider objHashMD5 = new MD5CryptoServiceProvider();
                byte[] byteHash, byteBuff;
                string strTempKey = strKey;
                byteHash = objHashMD5.ComputeHash(ASCIIEncoding.ASCII.GetBytes(strTempKey));
                objHashMD5 = null;
                objDESCrypto.Key = byteHash;
                objDESCrypto.Mode = CipherMode.ECB; //CBC, CFB
                // Invalid Base64, or a wrong key that breaks the padding check, throws and reaches
                // the catch below.
                byteBuff = Convert.FromBase64String(strEncrypted);
                string strDecrypted = Encoding.UTF8.GetString(objDESCrypto.CreateDecryptor().TransformFinalBlock(byteBuff, 0, byteBuff.Length));
                objDESCrypto = null;
                return strDecrypted;
            }
            catch (Exception ex)
            {
                return "Wrong Input. " + ex.Message;
            }
        }

    }
}
