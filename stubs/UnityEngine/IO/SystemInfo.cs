// Stand-in for the Unity engine (UnityEngine): SystemInfo, read from the machine the player runs on.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        private static string uniqueId;
        private static string model;

        /// <summary>
        /// Stable for the machine: a SHA-1 (hex) of the machine id (/etc/machine-id, else the
        /// machine and user names).
        /// </summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (uniqueId == null)
                {
                    string seed = ReadFirstLine("/etc/machine-id") ?? ReadFirstLine("/var/lib/dbus/machine-id");
                    if (string.IsNullOrEmpty(seed))
                    {
                        seed = Environment.MachineName + "/" + Environment.UserName;
                    }
                    byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(seed));
                    uniqueId = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return uniqueId;
            }
        }

        /// <summary>The board's vendor and product name where the machine tells them, else the machine name.</summary>
        public static string deviceModel
        {
            get
            {
                if (model == null)
                {
                    string vendor = ReadFirstLine("/sys/class/dmi/id/sys_vendor");
                    string product = ReadFirstLine("/sys/class/dmi/id/product_name");
                    string text = ((vendor ?? string.Empty) + " " + (product ?? string.Empty)).Trim();
                    model = text.Length > 0 ? text : Environment.MachineName;
                }
                return model;
            }
        }

        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription + " " + RuntimeInformation.OSArchitecture; }
        }

        /// <summary>Memory in megabytes.</summary>
        public static int systemMemorySize
        {
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }

        private static string ReadFirstLine(string path)
        {
            try
            {
                if (!File.Exists(path))
                {
                    return null;
                }
                using (StreamReader reader = new StreamReader(path))
                {
                    string line = reader.ReadLine();
                    return string.IsNullOrWhiteSpace(line) ? null : line.Trim();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
