using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ElectronicJournalView
{
    /// <summary>
    /// The flag images of the language menu: one PNG file per country code in the folder 'flags'
    /// beside the executable, for example flags/de.png.
    /// </summary>
    public class Flags
    {
        private const string FLAGS_FOLDER = "flags";

        /// <summary>
        /// Returns the flag of the country, or null when there is no image for it.
        /// </summary>
        public Image getFlag(string country)
        {
            // Image.FromFile does not map backslashes under Mono, so the path is built with the
            // system's separator.
            string fileName = Path.Combine(Application.StartupPath, FLAGS_FOLDER, country.ToLowerInvariant() + ".png");
            if (!File.Exists(fileName))
                return null;
            return Image.FromFile(fileName);
        }
    }
}
