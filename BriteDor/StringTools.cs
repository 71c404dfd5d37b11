/*
 * Static helpers that convert between bytes and text. They cover one char per byte, upper-case hex
 * with or without spaces, char-to-byte arrays, re-decoding a string through another encoding, and
 * an e-mail pattern check. Hash uses the hex and char forms to render its digests.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace BriteDor
{
    public static class StringTools
    {
        public static String byteArrayToString(byte[] data)
        {
            String converted = string.Empty;
            foreach (byte b in data)
            {
                // Each byte becomes the char with the same code, 0 to 255; the result is built up
                // by repeated string concatenation.
                converted += Convert.ToChar(b);
            }
            return converted;
        }

        public static string byteToString(byte sign)
        {
            return Convert.ToChar(sign).ToString();
        }

        public static Byte[] stringToByteArray(string data)
        {
            byte[] converted = new byte[data.Length];
            for(int i = 0; i<data.Length;i++)
            {
                // Convert.ToByte throws OverflowException for any char above 255. The cast in
                // convertToByteArray does not throw in that case.
                converted[i] = Convert.ToByte(data[i]);
            }
            return converted;
        }

        public static string ByteArrayToHexString(byte[] data)
        {
            StringBuilder sb = new StringBuilder(data.Length * 3);
            foreach (byte b in data)
            {
                // Each byte becomes two hex digits and a space: 10 gives "a", then "0a", then "0a
                // ", and upper-casing gives "0A ". The result ends with a trailing space.
                sb.Append(Convert.ToString(b, 16).PadLeft(2, '0').PadRight(3, ' '));
            }
            return sb.ToString().ToUpper();
        }

        public static string ByteArrayToHexStringShort(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in data)
            {
                // Same digits without the separator, so 10 and 255 give "0AFF".
                sb.Append(Convert.ToString(b, 16).PadLeft(2, '0'));
            }
            return sb.ToString().ToUpper();
        }

        public static Byte[] convertToByteArray(char[] array)
        {
            Byte[] converted = new Byte[array.Length];

            for (int i = 0; i < array.Length; i++)
            {
                // The cast keeps only the low 8 bits, so a char above 255 loses its high byte.
                converted[i] = (Byte)array[i];
            }

            return converted;
        }

        /// <summary>
        /// Reads text that holds one byte per char (as byteArrayToString makes it) as bytes of the
        /// encoding 'from' and returns the same text decoded through the encoding 'to'.
        /// </summary>
        public static string changeStringEncoding(Encoding from, Encoding to, string text)
        {
            byte[] converted = Encoding.Convert(from, to, convertToByteArray(text.ToCharArray()));
            return to.GetString(converted);
        }

        public static bool checkEmailValid(string email)
        {
            if (Regex.IsMatch(email, @"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$"))
            {
                return true;
            }
            return false;
        }
    }
}
