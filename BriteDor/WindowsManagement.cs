using System;
using Microsoft.Win32;

namespace BriteDor
{
    /// <summary>
    /// Access to the current user's registry and to the folders where applications keep their data.
    /// </summary>
    public class WindowsManagement
    {
        /// <summary>
        /// Returns the value 'name' of the key 'key' below HKEY_CURRENT_USER, or null when the key
        /// or the value is missing.
        /// </summary>
        public object readValue(string key, string name)
        {
            using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(key))
            {
                return (regKey == null) ? null : regKey.GetValue(name);
            }
        }

        /// <summary>
        /// Writes the value 'name' of the key 'key' below HKEY_CURRENT_USER; the key is created when
        /// it is missing.
        /// </summary>
        public void setRegistryEntry(string key, string name, string value)
        {
            using (RegistryKey regKey = Registry.CurrentUser.CreateSubKey(key))
            {
                regKey.SetValue(name, value ?? string.Empty);
            }
        }

        /// <summary>
        /// The application data folder of the current user on this machine (not roaming).
        /// </summary>
        public string GetNonRoamingUserApplicationDataDirectoryName()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        }

        /// <summary>
        /// The application data folder shared by all users of this machine.
        /// </summary>
        public string GetAllUserApplicationDataDirectoryName()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        }
    }
}
