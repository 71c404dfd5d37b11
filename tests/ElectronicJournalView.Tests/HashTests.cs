/*
 * Checks Hash against the known digests of abc in each output form, checks that the file variant
 * matches the string variant, and checks StringCipher's encrypt and decrypt round trip with the
 * right pass phrase, a wrong one and malformed input.
 */
using System.IO;
using BriteDor;
using Xunit;

namespace ElectronicJournalView.Tests
{
    public class HashTests
    {
        [Theory]
        [InlineData(Hash.HashType.MD5, Hash.ReturnType.HEXSTRING_SHORT, "900150983CD24FB0D6963F7D28E17F72")]
        [InlineData(Hash.HashType.SHA1, Hash.ReturnType.HEXSTRING, "A9 99 3E 36 47 06 81 6A BA 3E 25 71 78 50 C2 6C 9C D0 D8 9D ")]
        [InlineData(Hash.HashType.SHA256, Hash.ReturnType.BASE64, "ungWv48Bz+pBQUDeXa4iI7ADYaOWF3qctBD/YfIAFa0=")]
        [InlineData(Hash.HashType.SHA512, Hash.ReturnType.NORMALSTRING, "\u00dd\u00af\u0035\u00a1\u0093\u0061\u007a\u00ba")]
        public void EachHashAndReturnTypeGivesTheKnownDigest(Hash.HashType type, Hash.ReturnType returnType, string expectedStart)
        {
            // Only the start of each result is compared. HEXSTRING_SHORT is upper-case hex without
            // spaces, HEXSTRING puts a space after each byte, and NORMALSTRING gives one character
            // per byte.
            Assert.StartsWith(expectedStart, new Hash().getHashValue("abc", type, returnType));
        }

        [Fact]
        public void FileHashEqualsTheHashOfItsContentAndIsEmptyForAMissingFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "ejv_hash_" + Path.GetRandomFileName());
            File.WriteAllText(file, "abc");
            try
            {
                Hash hash = new Hash();
                // Hashing a file that holds abc must give the same SHA384 value as hashing the
                // string itself.
                Assert.Equal(hash.getHashValue("abc", Hash.HashType.SHA384, Hash.ReturnType.BASE64),
                    hash.getHashValueFromFile(file, Hash.HashType.SHA384, Hash.ReturnType.BASE64));
            }
            finally
            {
                File.Delete(file);
            }
            // After the file is deleted, hashing it gives an empty string rather than an
            // exception.
            Assert.Equal(string.Empty, new Hash().getHashValueFromFile(file, Hash.HashType.MD5, Hash.ReturnType.BASE64));
        }

        [Fact]
        public void CipherRoundTripAndWrongPassPhrase()
        {
            string text = "Electronic journal: Grüße; 0123456789 0123456789 0123456789 0123456789";
            string cipher = StringCipher.Encrypt(text, "secret phrase");

            Assert.NotEqual(text, cipher);
            Assert.Equal(text, StringCipher.Decrypt(cipher, "secret phrase"));
            // A wrong pass phrase gives some other text; no exception is expected.
            Assert.NotEqual(text, StringCipher.Decrypt(cipher, "other phrase"));
            // Input that is no cipher text gives an empty string, not an exception.
            Assert.Equal(string.Empty, StringCipher.Decrypt("not base64!", "secret phrase"));
        }
    }
}
