/*
 * Copies text between plain strings and SecureString. writeInSecureString copies a string into a
 * new SecureString one char at a time, and SecureStringToString copies one back out through an
 * unmanaged BSTR.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace BriteDor
{
    class Security
    {
        public static string SecureStringToString(SecureString password)
        {
            IntPtr unmanagedString = Marshal.SecureStringToBSTR(password);
            try
            {
                return Marshal.PtrToStringUni(unmanagedString);
            }
            finally
            {
                // Zeroes and frees the unmanaged copy, even when the conversion throws.
                Marshal.ZeroFreeBSTR(unmanagedString);
            }
        }


        public static SecureString writeInSecureString(string value)
        {
            SecureString ss = new SecureString();
            // Both null and empty input give an empty SecureString, never null.
            if (value != null)
            {
                if (value.Length > 0)
                {
                    for (int i = 0; i < value.Length; i++)
                    {
                        ss.AppendChar(value[i]);
                    }
                }
            }
            return ss;
        }
    }
}
