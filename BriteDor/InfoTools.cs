using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace BriteDor
{
    /// <summary>
    /// Facts about this machine and this program that a licence or an order file is bound to.
    /// </summary>
    public static class InfoTools
    {
        private const string CPU_INFO_FILE = "/proc/cpuinfo";
        private const string MACHINE_ID_FILE = "/etc/machine-id";

        /// <summary>
        /// Identifies the processor: on Windows its identifier from the environment, elsewhere the
        /// vendor, family, model and stepping lines of the first processor in /proc/cpuinfo.
        /// </summary>
        public static string GetProcessorID()
        {
            string identifier = Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER");
            if (!string.IsNullOrEmpty(identifier) || !File.Exists(CPU_INFO_FILE))
                return identifier ?? string.Empty;

            string id = string.Empty;
            foreach (string line in File.ReadAllLines(CPU_INFO_FILE))
            {
                // Only the first processor's block counts; it ends at the first empty line.
                if (line.Trim().Length == 0)
                    break;
                string[] parts = line.Split(new char[] { ':' }, 2);
                string key = parts[0].Trim();
                if (parts.Length == 2 && (key == "vendor_id" || key == "cpu family" || key == "model" || key == "stepping" || key == "CPU implementer" || key == "CPU part" || key == "CPU variant" || key == "CPU revision"))
                    id += parts[1].Trim() + ";";
            }
            return id;
        }

        /// <summary>
        /// The GUID given to the assembly by its GuidAttribute, or an empty string without one.
        /// </summary>
        public static string GetAssemblyGUID(Assembly ass)
        {
            object[] attributes = ass.GetCustomAttributes(typeof(GuidAttribute), false);
            return (attributes.Length == 0) ? string.Empty : ((GuidAttribute)attributes[0]).Value;
        }

        /// <summary>
        /// The version of the program (major.minor.build.revision).
        /// </summary>
        public static string getApplicationVersionString()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Identifies the installation of the operating system: the Windows product id, or on a
        /// system without one the machine id.
        /// </summary>
        public static string WindowsCDKey
        {
            get
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion"))
                {
                    object productId = (key == null) ? null : key.GetValue("ProductId");
                    if (productId != null)
                        return productId.ToString();
                }
                return File.Exists(MACHINE_ID_FILE) ? File.ReadAllText(MACHINE_ID_FILE).Trim() : string.Empty;
            }
        }
    }
}
