/*
 * Encrypts and decrypts strings with Rijndael in CBC mode. A passphrase is turned into a 256-bit
 * key, and the same fixed IV is used in both directions. Encrypt takes UTF-8 text and returns
 * Base64, and Decrypt reverses those steps. Both methods catch every exception and return an empty
 * string instead.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BriteDor
{
    public static class StringCipher
    {
        /// <summary>
        /// Used by both Encrypt and Decrypt. Ciphertext decrypts only with these same IV bytes and
        /// the same passphrase.
        /// </summary>
        private static readonly byte[] initVectorBytes = Encoding.ASCII.GetBytes("981kadolkj3a73j2");
        /// <summary>
        /// Given in bits; keysize / 8 takes 32 key bytes from the derived byte stream.
        /// </summary>
        private const int keysize = 256;

        public static string Encrypt(string plainText, string passPhrase)
        {
            try
            {
                byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);
                // With a null salt the key depends only on the passphrase, so Decrypt derives
                // exactly the same key from the same passphrase.
                PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, null);
                byte[] keyBytes = password.GetBytes(keysize / 8);

                using (RijndaelManaged symmetricKey = new RijndaelManaged())
                {
                    symmetricKey.Mode = CipherMode.CBC;
                    using (ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes))
                    {
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                            {
                                cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                                // Writes the last padded block. Without this call, the final
                                // partial block would be missing from memoryStream.
                                cryptoStream.FlushFinalBlock();
                                byte[] cipherTextBytes = memoryStream.ToArray();                                
                                return Convert.ToBase64String(cipherTextBytes);
                            }
                        }
                    }
                }                
            }
            catch
            {
                return string.Empty;
            }
        }

        public static string Decrypt(string cipherText, string passPhrase)
        {
            try
            {
                byte[] cipherTextBytes = Convert.FromBase64String(cipherText);                
                PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, null);
                byte[] keyBytes = password.GetBytes(keysize / 8);                

                using (RijndaelManaged symmetricKey = new RijndaelManaged())
                {
                    symmetricKey.Mode = CipherMode.CBC;
                    using (ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes))
                    {
                        using (MemoryStream memoryStream = new MemoryStream(cipherTextBytes))
                        {
                            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                            {
                                // With block padding the plaintext is never longer than the
                                // ciphertext, so this buffer is big enough. Only the first
                                // decryptedByteCount bytes are decoded.
                                byte[] plainTextBytes = new byte[cipherTextBytes.Length];
                                // Read may return less than all that is left, so it is called until it gives 0.
                                int decryptedByteCount = 0, readByteCount;
                                while ((readByteCount = cryptoStream.Read(plainTextBytes, decryptedByteCount, plainTextBytes.Length - decryptedByteCount)) > 0)
                                    decryptedByteCount += readByteCount;
                                return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
                            }
                        }
                    }
                }                
            }
            catch
            {
                // Malformed Base64 and padding errors both end up here and return an empty string.
                return string.Empty;
            }
        }
    }
}
