/*
 * Computes a digest of either a string's UTF-8 bytes or a file's contents, using a chosen
 * algorithm, and renders the raw bytes as Base64, hex or one char per byte. Both public entry
 * points follow the same steps: they get an algorithm from getHashAlgorithm, hash the input, and
 * pass the bytes to convertByteToReturnType. That method hands the hex and char forms to
 * StringTools. Each call replaces the hash field with a new algorithm object, so no method reads
 * back anything an earlier call left there.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Security;

namespace BriteDor
{
    public class Hash
    {
        public enum HashType
        {
            MD5,
            SHA1,
            SHA256,
            SHA384,
            SHA512,
        };

        public enum ReturnType
        {
            BASE64,
            HEXSTRING,
            HEXSTRING_SHORT,
            NORMALSTRING,
        }

        /// <summary>
        /// Holds the algorithm picked by the latest call; both public methods assign it before they
        /// hash anything.
        /// </summary>
        private HashAlgorithm hash;
        public Hash()
        {
        }



        public string getHashValue(String value, HashType hashType, ReturnType returnType )
        {
           
            hash = getHashAlgorithm(hashType);
            UTF8Encoding ue = new UTF8Encoding();
            // UTF-8 means a non-ASCII char such as 'é' is hashed as its two-byte form, not as a
            // single byte.
            byte[] hashValue = hash.ComputeHash(ue.GetBytes(value));
            return convertByteToReturnType(hashValue, returnType);
        }

        public string getHashValueFromFile(String file, HashType hashType, ReturnType returnType)
        {
            // A missing file gives an empty string instead of an exception. getFilestream checks
            // again and throws if the file is gone by the time it opens it.
            if (File.Exists(file))
            {
                hash = getHashAlgorithm(hashType);
                // The using block closes the file once ComputeHash has read the stream to its end.
                using (FileStream stream = getFilestream(file))
                {
                    byte[] hashValue = hash.ComputeHash(stream);
                    return convertByteToReturnType(hashValue, returnType);
                }
            }
            else
            {
                return string.Empty;
            }
        }

        private FileStream getFilestream(String file)
        {
            try
            {
                if (File.Exists(file))
                {
                    FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read);
                    return stream;
                }
                else
                {
                    throw new FileNotFoundException("File not found!", file);
                }
            }
            catch (Exception e)
            {
                // Every failure, including the not-found case above, reaches the caller as a plain
                // Exception with the original exception as InnerException.
                throw new Exception("Error by creating a Filestream", e);
            }
        }

        private HashAlgorithm getHashAlgorithm(HashType hashType)
        {
            switch (hashType)
            {
                case HashType.MD5:
                    return new MD5CryptoServiceProvider();

                case HashType.SHA1:
                    return new SHA1Managed();

                case HashType.SHA256:
                    return new SHA256Managed();

                case HashType.SHA384:
                    return new SHA384Managed();

                case HashType.SHA512:
                    return new SHA512Managed();

                // Not reached for the five named values; only an out-of-range value cast to
                // HashType falls back to SHA-512.
                default:
                    return new SHA512Managed();
            }
        }

        private string convertByteToReturnType(Byte[] value, ReturnType type)
        {
            string sValue = "";

            switch (type)
            {
                case ReturnType.BASE64:
                    sValue = System.Convert.ToBase64String(value);
                    break;
                case ReturnType.HEXSTRING_SHORT:
                    sValue = StringTools.ByteArrayToHexStringShort(value);
                    break;
                case ReturnType.HEXSTRING:
                    sValue = BriteDor.StringTools.ByteArrayToHexString(value);
                    break;
                // NORMALSTRING and any unknown value turn each byte into the char with the same
                // code, so 0x41 becomes 'A'.
                case ReturnType.NORMALSTRING:
                default:
                    sValue = StringTools.byteArrayToString(value);
                    break;
            }
            return sValue;
        }
    }
}
