// Stand-in for Unity (UnityEngine.SystemInfo): the facts of this machine, read from Linux (/etc/machine-id, /proc, /sys).

namespace UnityEngine
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.Text;

    public static class SystemInfo
    {
        static string uniqueIdentifier;

        // A stable id of this machine: the hash of its machine-id (or of its name where there is none).
        public static string deviceUniqueIdentifier =>
            uniqueIdentifier ??= Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(
                ReadLine("/etc/machine-id") ?? ReadLine("/var/lib/dbus/machine-id") ?? Environment.MachineName))).ToLowerInvariant();

        public static string deviceModel => ReadLine("/sys/class/dmi/id/product_name") ?? "PC";
        public static int processorCount => Environment.ProcessorCount;
        public static string processorType => CpuInfo("model name") ?? RuntimeInformation.ProcessArchitecture.ToString();
        public static int processorFrequency => double.TryParse(CpuInfo("cpu MHz"), System.Globalization.NumberStyles.Float,
            System.Globalization.CultureInfo.InvariantCulture, out double mhz) ? (int)mhz : 0;
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));

        static string ReadLine(string file)
        {
            try
            {
                string line = File.Exists(file) ? File.ReadLines(file).FirstOrDefault()?.Trim() : null;
                return string.IsNullOrEmpty(line) ? null : line;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return null;
            }
        }

        static string CpuInfo(string field)
        {
            try
            {
                string line = File.Exists("/proc/cpuinfo") ? File.ReadLines("/proc/cpuinfo").FirstOrDefault(l => l.StartsWith(field)) : null;
                return line?.Substring(line.IndexOf(':') + 1).Trim();
            }
            catch (IOException)
            {
                return null;
            }
        }
    }
}
