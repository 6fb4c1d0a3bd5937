// A stand-in for WMI (System.Management), which Mono does not implement and which Linux lacks.
// It answers the WMI classes that NSystemInfo asks for from this machine's own sources, as the real
// service would from a Windows machine: /proc/cpuinfo, /sys/class/dmi/id, /sys/block and
// System.Net.NetworkInformation. A property that it does not know gives null.
namespace System.Management
{
    #region

    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net.NetworkInformation;

    #endregion

    /// <summary>
    /// A WMI class whose instances are read from this machine.
    /// </summary>
    public class ManagementClass : IDisposable
    {
        private const string _dmiFolder = "/sys/class/dmi/id";
        private readonly string _className;

        public ManagementClass(string path)
        {
            _className = path;
        }

        /// <summary>
        /// Gets the instances of the class: none for a class that this machine does not tell.
        /// </summary>
        public ManagementObjectCollection GetInstances()
        {
            List<ManagementObject> instances = new List<ManagementObject>();
            switch (_className)
            {
                case "Win32_Processor":
                    instances.Add(Processor());
                    break;
                case "Win32_BIOS":
                    AddDmi(instances, "Manufacturer", "bios_vendor", "SMBIOSBIOSVersion", "bios_version", "ReleaseDate", "bios_date", "SerialNumber", "product_serial");
                    break;
                case "Win32_BaseBoard":
                    AddDmi(instances, "Manufacturer", "board_vendor", "Name", "board_name", "SerialNumber", "board_serial");
                    break;
                case "Win32_DiskDrive":
                    foreach (string disk in Directory.GetDirectories("/sys/block").Where(d => Directory.Exists(Path.Combine(d, "device"))))
                    {
                        instances.Add(new ManagementObject(new Dictionary<string, object>
                        {
                            { "Model", ReadText(Path.Combine(disk, "device/model")) },
                            { "Manufacturer", ReadText(Path.Combine(disk, "device/vendor")) }
                        }));
                    }
                    break;
                case "Win32_NetworkAdapterConfiguration":
                    foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                    {
                        string[] addresses = adapter.GetIPProperties().UnicastAddresses.Select(a => a.Address.ToString()).ToArray();
                        byte[] mac = adapter.GetPhysicalAddress().GetAddressBytes();
                        instances.Add(new ManagementObject(new Dictionary<string, object>
                        {
                            { "MACAddress", mac.Length == 0 ? null : string.Join(":", mac.Select(b => b.ToString("X2"))) },
                            { "IPAddress", addresses },
                            { "IPEnabled", adapter.OperationalStatus == OperationalStatus.Up && addresses.Length > 0 }
                        }));
                    }
                    break;
            }
            return new ManagementObjectCollection(instances);
        }

        public void Dispose()
        {
        }

        private static ManagementObject Processor()
        {
            Dictionary<string, string> cpuinfo = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines("/proc/cpuinfo"))
            {
                string[] pair = line.Split(new[] { ':' }, 2);
                if (pair.Length == 2 && !cpuinfo.ContainsKey(pair[0].Trim()))
                    cpuinfo.Add(pair[0].Trim(), pair[1].Trim());
            }

            string khz = ReadText("/sys/devices/system/cpu/cpu0/cpufreq/cpuinfo_max_freq");
            uint? mhz = null;
            if (khz != null)
                mhz = uint.Parse(khz) / 1000;
            else if (cpuinfo.ContainsKey("cpu MHz"))
                mhz = (uint)Math.Round(double.Parse(cpuinfo["cpu MHz"], CultureInfo.InvariantCulture));

            return new ManagementObject(new Dictionary<string, object>
            {
                { "Name", cpuinfo.ContainsKey("model name") ? cpuinfo["model name"] : null },
                { "Manufacturer", cpuinfo.ContainsKey("vendor_id") ? cpuinfo["vendor_id"] : cpuinfo.ContainsKey("CPU implementer") ? cpuinfo["CPU implementer"] : null },
                { "MaxClockSpeed", mhz }
            });
        }

        /// <summary>
        /// Adds one instance whose properties are read from the DMI files named beside them, where this machine has DMI.
        /// </summary>
        private static void AddDmi(List<ManagementObject> instances, params string[] propertyFiles)
        {
            if (!Directory.Exists(_dmiFolder)) return;
            Dictionary<string, object> properties = new Dictionary<string, object>();
            for (int i = 0; i < propertyFiles.Length; i += 2)
                properties.Add(propertyFiles[i], ReadText(Path.Combine(_dmiFolder, propertyFiles[i + 1])));
            instances.Add(new ManagementObject(properties));
        }

        private static string ReadText(string file)
        {
            try
            {
                return File.ReadAllText(file).Trim();
            }
            catch
            {
                return null;
            }
        }
    }

    /// <summary>
    /// The instances of a WMI class.
    /// </summary>
    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> _instances;

        internal ManagementObjectCollection(List<ManagementObject> instances)
        {
            _instances = instances;
        }

        public IEnumerator GetEnumerator()
        {
            return _instances.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// One instance of a WMI class.
    /// </summary>
    public class ManagementObject
    {
        private readonly IDictionary<string, object> _properties;

        internal ManagementObject(IDictionary<string, object> properties)
        {
            _properties = properties;
        }

        /// <summary>
        /// Gets the value of a property, or null where it is not known.
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                object value;
                return _properties.TryGetValue(propertyName, out value) ? value : null;
            }
        }
    }
}
