using System;
using System.IO;
using System.Text.RegularExpressions;

namespace ElectronicJournalView
{
    /// <summary>
    /// Stands in for System.Runtime.MemoryFailPoint, which Mono does not implement (its constructor
    /// throws NotImplementedException). Like the original it checks before a large read that the
    /// memory asked for is available, and throws InsufficientMemoryException when it is not. The
    /// memory available is read from /proc/meminfo; where that file is missing the check passes.
    /// </summary>
    sealed class MemoryFailPoint : IDisposable
    {
        private const string MEMORY_INFO_FILE = "/proc/meminfo";
        private static readonly Regex MEMORY_AVAILABLE = new Regex(@"^MemAvailable:\s+(\d+) kB", RegexOptions.Multiline);

        public MemoryFailPoint(int sizeInMegabytes)
        {
            if (sizeInMegabytes <= 0)
                throw new ArgumentOutOfRangeException("sizeInMegabytes");
            if (!File.Exists(MEMORY_INFO_FILE))
                return;
            Match match = MEMORY_AVAILABLE.Match(File.ReadAllText(MEMORY_INFO_FILE));
            if (match.Success && long.Parse(match.Groups[1].Value) / 1024 < sizeInMegabytes)
                throw new InsufficientMemoryException("Unable to reserve " + sizeInMegabytes + " MB of memory.");
        }

        public void Dispose()
        {
        }
    }
}
