/*
 * Checks registration codes for one of four products against a customer name and order ID, and
 * offers a string cipher with a key derived from a fixed passphrase. An instance works only when
 * built with the day-times-month code; otherwise every routine fails. Callers set ProductName,
 * CustomerName, OrderID and RegistrationCodes, then call Verify or QuickVerify. Verify stores
 * success in the registered flag, which QuickVerify and Registered read.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using Microsoft.VisualBasic.CompilerServices;
namespace BribeDor
{
    public sealed partial class AutoScaleImage
    {
        // Fields and Initializers
        private bool registered = false;
        /// <summary>
        /// Seeds for product ids 0 to 3, chosen through GetProductSeed.
        /// </summary>
        private string productSeed0 = TextDecoder.ដ;
        private string productSeed1 = TextDecoder.ម;
        private string productSeed2 = TextDecoder.ណ;
        private string productSeed3 = TextDecoder.ag;
        /// <summary>
        /// Used as the last part of the reference hash in Verify; the candidate hash puts the
        /// twelve code digits in its place.
        /// </summary>
        private string secretSuffix = TextDecoder.ធ;
        private RNGCryptoServiceProvider randomGenerator = new RNGCryptoServiceProvider();
        private HashAlgorithm hashAlgorithm = new SHA1CryptoServiceProvider();
        /// <summary>
        /// 999 means no product matched; Verify resets to it, then sets 0 to 3 on a match.
        /// </summary>
        private int productId = 999;
        /// <summary>
        /// QuickVerify refuses a customer name equal to this one, ignoring case and surrounding
        /// spaces.
        /// </summary>
        private string defaultCustomerName = TextDecoder.ប;
        private string productName = TextDecoder.ព;
        private string customerName = TextDecoder.ក;
        private string orderId = TextDecoder.រ;
        private string registrationCodes = TextDecoder.យ;
        private string activationKey = TextDecoder.ឞ;
        /// <summary>
        /// Starts true and only the int constructor can clear it; Verify, QuickVerify, Encrypt and
        /// Decrypt all check it first.
        /// </summary>
        private bool locked = true;
        // Constructors
        public AutoScaleImage()
        {
            // Always throws, so every usable instance comes from the pCode constructor.
            throw new Errors.OCR_RegistrationException(TextDecoder.ហ);
        }
        /// <summary>
        /// pCode must be the day of the month times the month; only then is the helper unlocked.
        /// Any other code leaves it locked, so verifying and ciphering fail.
        /// </summary>
        public AutoScaleImage(int pCode)
        {
            // The clock is read at construction; for day 20 of month 6 the code is 120.
            locked = pCode != DateTime.Now.Day * DateTime.Now.Month;
        }
        // Functions
        public bool QuickVerify()
        {
            // Returns the stored result after an earlier successful Verify and reruns the full
            // check otherwise; any exception, including the locked one, becomes false.
            try
            {
                if (locked == true)
                {
                    throw new Exception(TextDecoder.ar);
                }
                // The default customer name is rejected even when an earlier Verify succeeded.
                if (Operators.CompareString(customerName.ToUpper().Trim(), defaultCustomerName.ToUpper().Trim(), false) == 0)
                {
                    return false;
                }
                if (registered == true)
                {
                    return true;
                }
                return Verify();
            }
            catch (Exception)
            {
                return false;
            }
        }
        public bool Verify()
        {
            // Every failure, including an unknown product or non-digit code characters, is caught
            // and reported as false.
            try
            {
                if (locked == true)
                {
                    throw new Exception(TextDecoder.au);
                }
                string knownProduct0 = TextDecoder.aw;
                string knownProduct1 = TextDecoder.ay;
                string knownProduct2 = TextDecoder.ba;
                string knownProduct3 = TextDecoder.bc;
                string productSeed;
                string referenceHash = "";
                int referenceSum = 0;
                string normalizedProduct = productName.ToUpper().Trim();
                string normalizedCustomer = customerName.ToUpper().Trim();
                string normalizedOrder = orderId.ToUpper().Trim();
                string codes = registrationCodes;
                // Clearing these first means a failed or throwing call never leaves an earlier
                // success in place.
                registered = false;
                productId = 999;
                // Matching ignores case and surrounding spaces; the first match wins and an
                // unknown name throws, which the catch turns into false.
                if (Operators.CompareString(normalizedProduct, knownProduct0.ToUpper().Trim(), false) == 0)
                {
                    productId = 0;
                }
                else if (Operators.CompareString(normalizedProduct, knownProduct1.ToUpper().Trim(), false) == 0)
                {
                    productId = 1;
                }
                else if (Operators.CompareString(normalizedProduct, knownProduct2.ToUpper().Trim(), false) == 0)
                {
                    productId = 2;
                }
                else if (Operators.CompareString(normalizedProduct, knownProduct3.ToUpper().Trim(), false) == 0)
                {
                    productId = 3;
                }
                else
                {
                    throw new Errors.OCR_RegistrationException(TextDecoder.bd);
                }
                productSeed = GetProductSeed(productId);
                // The reference hash is seed + customer + order + secret suffix, all normalized;
                // its character-code sum is the target the supplied digits must reach.
                referenceHash = ComputeHash(productSeed + normalizedCustomer + normalizedOrder + secretSuffix);
                referenceSum = SumCharCodes(referenceHash);
                // Expected layout is four groups of four digits with dashes at positions 4, 9 and
                // 14, e.g. 1234-5678-9012-3456.
                if (codes.Length != 19)
                {
                    return false;
                }
                if (Operators.CompareString(codes.Substring(4, 1), "-", false) != 0 || Operators.CompareString(codes.Substring(9, 1), "-", false) != 0 || Operators.CompareString(codes.Substring(14, 1), "-", false) != 0)
                {
                    return false;
                }
                string digits = codes.Replace("-", "");
                // Non-digit characters can pass this length check, but the later Convert calls
                // then throw, which yields false.
                if (digits.Trim().Length != 16)
                {
                    return false;
                }
                // The first group must be a multiple of 11, e.g. 0011 or 9999 (11 * 909); it takes
                // no part in the hash.
                int prefix = Convert.ToInt32(digits.Substring(0, 4));
                if (prefix % 11 != 0)
                {
                    return false;
                }
                digits = digits.Substring(4, 12);
                string candidateHash = ComputeHash(productSeed + normalizedCustomer + normalizedOrder + digits);
                // A match needs equal sums and the same first Base64 character; the candidate sum
                // is its hash's character codes plus the twelve digits, e.g. reference 2250 and
                // candidate hash 2200 need digits adding to 50.
                int candidateSum = SumCharCodes(candidateHash) + SumDigits(digits);
                if (candidateSum == referenceSum && Operators.CompareString(candidateHash.Substring(0, 1), referenceHash.Substring(0, 1), false) == 0)
                {
                    registered = true;
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// UTF-8 bytes, SHA-1, then Base64; a 20-byte digest always encodes to 28 characters ending
        /// in one '='.
        /// </summary>
        private string ComputeHash(string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            byte[] hash = hashAlgorithm.ComputeHash(data);
            return Convert.ToBase64String(hash);
        }
        /// <summary>
        /// Any id outside 0 to 3, including 999, returns productSeed0.
        /// </summary>
        private string GetProductSeed(int id)
        {
            if (id == 0)
            {
                return productSeed0;
            }
            if (id == 1)
            {
                return productSeed1;
            }
            if (id == 2)
            {
                return productSeed2;
            }
            if (id == 3)
            {
                return productSeed3;
            }
            return productSeed0;
        }
        /// <summary>
        /// One random byte per digit; a count of zero or less gives an empty string.
        /// </summary>
        private string GenerateRandomDigits(int count)
        {
            string result = "";
            for (int index = 0; index < count; index++)
            {
                result += GetRandomDigit();
            }
            return result;
        }
        private string GetRandomDigit()
        {
            byte[] buffer = new byte[1];
            randomGenerator.GetBytes(buffer);
            int value = Convert.ToInt32(buffer[0]);
            // Each byte 0 to 255 becomes a digit 0 to 9, e.g. 237 gives 7.
            return (value % 10).ToString();
        }
        /// <summary>
        /// Adds each character's UTF-16 code, e.g. "AB" gives 65 + 66 = 131.
        /// </summary>
        private int SumCharCodes(string text)
        {
            int length = text.Length;
            int sum = 0;
            for (int index = 0; index < length; index++)
            {
                char character = Convert.ToChar(text.Substring(index, 1));
                sum += Convert.ToInt32(character);
            }
            return sum;
        }
        /// <summary>
        /// Adds each character read as a digit, e.g. "1203" gives 6; a non-digit makes
        /// Convert.ToInt32 throw.
        /// </summary>
        private int SumDigits(string text)
        {
            int length = text.Length;
            int sum = 0;
            int digit = 0;
            for (int index = 0; index < length; index++)
            {
                digit = Convert.ToInt32(text.Substring(index, 1));
                sum += digit;
            }
            return sum;
        }
        /// <summary>
        /// Derives a 32-byte key with PasswordDeriveBytes, then encrypts UTF-8 text with Rijndael
        /// in CBC mode and returns Base64. Encrypt and Decrypt read their passphrase, salt, hash
        /// name and IV from separate TextDecoder values, so they round-trip only where those values
        /// agree.
        /// </summary>
        public string Encrypt(string plainText)
        {
            string passPhrase = TextDecoder.bf;
            string saltValue = TextDecoder.bh;
            string hashName = TextDecoder.bj;
            int iterations = 2;
            string initVector = TextDecoder.bl;
            int keySize = 256;
            // Unlike Verify, nothing here catches the locked exception; it reaches the caller.
            if (locked == true)
            {
                throw new Exception(TextDecoder.bn);
            }
            byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
            byte[] saltBytes = Encoding.ASCII.GetBytes(saltValue);
            byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
            PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, saltBytes, hashName, iterations);
            byte[] keyBytes = password.GetBytes(keySize / 8);
            RijndaelManaged cipher = new RijndaelManaged();
            cipher.Mode = CipherMode.CBC;
            ICryptoTransform encryptor = cipher.CreateEncryptor(keyBytes, initVectorBytes);
            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
            cryptoStream.Write(plainBytes, 0, plainBytes.Length);
            // FlushFinalBlock writes the padded last block; without it that block would be missing
            // from memoryStream.
            cryptoStream.FlushFinalBlock();
            byte[] cipherBytes = memoryStream.ToArray();
            memoryStream.Close();
            cryptoStream.Close();
            string cipherText = Convert.ToBase64String(cipherBytes);
            return cipherText;
        }
        public string Decrypt(string cipherText)
        {
            string passPhrase = TextDecoder.bp;
            string saltValue = TextDecoder.br;
            string hashName = TextDecoder.bt;
            int iterations = 2;
            string initVector = TextDecoder.bv;
            int keySize = 256;
            if (locked == true)
            {
                throw new Exception(TextDecoder.bx);
            }
            byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
            byte[] saltBytes = Encoding.ASCII.GetBytes(saltValue);
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, saltBytes, hashName, iterations);
            byte[] keyBytes = password.GetBytes(keySize / 8);
            RijndaelManaged cipher = new RijndaelManaged();
            cipher.Mode = CipherMode.CBC;
            ICryptoTransform decryptor = cipher.CreateDecryptor(keyBytes, initVectorBytes);
            MemoryStream memoryStream = new MemoryStream(cipherBytes);
            CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
            // Sized to the cipher text, which is never shorter than the padded plain text.
            byte[] plainBytes = new byte[cipherBytes.Length];
            int byteCount = cryptoStream.Read(plainBytes, 0, plainBytes.Length);
            memoryStream.Close();
            cryptoStream.Close();
            string plainText = Encoding.UTF8.GetString(plainBytes, 0, byteCount);
            return plainText;
        }
        // Properties
        public bool Registered
        {
            // Stays false until a Verify call on this instance succeeds.
            get
            {
                return registered;
            }
        }
        public string ProductName
        {
            get
            {
                return productName;
            }
            set
            {
                productName = value;
            }
        }
        /// <summary>
        /// Verify does not read this; it recomputes productId from ProductName.
        /// </summary>
        public int ProductID
        {
            get
            {
                return productId;
            }
            set
            {
                productId = value;
            }
        }
        public string CustomerName
        {
            get
            {
                return customerName;
            }
            set
            {
                customerName = value;
            }
        }
        public string OrderID
        {
            get
            {
                return orderId;
            }
            set
            {
                orderId = value;
            }
        }
        public string RegistrationCodes
        {
            get
            {
                return registrationCodes;
            }
            set
            {
                registrationCodes = value;
            }
        }
        public string ActivationKey
        {
            get
            {
                return activationKey;
            }
            set
            {
                activationKey = value;
            }
        }
    }
}
