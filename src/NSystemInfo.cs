/*
 * Gathers hardware and network identifiers of the local machine through WMI (System.Management)
 * and keeps each in a static string field. Each public getter checks its field and, on first use,
 * calls one of the WMIQuery overloads, often several times, concatenating properties of one WMI
 * class. WMIQuery takes the value from the first instance of a class whose property can be read,
 * joining array values with commas; the three-argument form only looks at instances whose named
 * flag property reads "True". GetHardwareID builds on GetCPUID, passing its result through
 * NSecurity.GetHash. A field counts as unset while empty, so a query that yields nothing is
 * repeated on every call.
 */
using System;
using System.Management;

namespace NCommonLibrary
{
    public static class NSystemInfo
    {
        /// <summary>
        /// Cache fields, one per getter, tested with string.IsNullOrEmpty; "" means not yet
        /// computed or computed as empty.
        /// </summary>
        private static string _hardwareid = "";
        private static string _cpuid = "";
        private static string _biosid = "";
        private static string _diskid = "";
        private static string _motherboardid = "";
        private static string _videoid = "";
        private static string _macaddress = "";
        private static string _ipaddress = "";

        /// <summary>
        /// Like the two-argument overload, but skips instances whose wmiMustBeTrue property does
        /// not read "True"; returns "" when no instance qualifies.
        /// </summary>
        private static string WMIQuery(string wmiClass, string wmiProperty, string wmiMustBeTrue)
        {
            string result = "";
            using (ManagementClass mc = new ManagementClass(wmiClass))
            {
                using (ManagementObjectCollection moc = mc.GetInstances())
                {
                    foreach (ManagementObject mo in moc)
                    {
                        // Compares the value's ToString() text, so a boolean true matches as
                        // "True".
                        if (mo[wmiMustBeTrue].ToString() == "True")
                        {
                            //Only get the first one
                            if (result == "")
                            {
                                // An exception while reading or casting the property is swallowed
                                // and the scan moves on to the next qualifying instance.
                                try
                                {
                                    var wmiobj = mo[wmiProperty];
                                    if (wmiobj != null)
                                    {
                                        if (wmiobj.GetType().IsArray)
                                        {
                                            result = String.Join(",", (string[])wmiobj);
                                        }
                                        else
                                        {
                                            result = wmiobj.ToString();
                                        }
                                    }
                                    // Leaves the loop after the first instance read without an
                                    // exception, even when its value was null and result is still
                                    // "".
                                    break;
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// WMIs the query.
        /// </summary>
        /// <param name="wmiClass">The WMI class.</param>
        /// <param name="wmiProperty">The WMI property.</param>
        /// <returns></returns>
        private static string WMIQuery(string wmiClass, string wmiProperty)
        {
            // Takes the first instance of the class whose property reads without an exception,
            // with no flag filter; "" means no instance or a null value.
            string result = "";
            using (ManagementClass mc = new ManagementClass(wmiClass))
            {
                using (ManagementObjectCollection moc = mc.GetInstances())
                {
                    foreach (ManagementObject mo in moc)
                    {
                        //Only get the first one
                        if (result == "")
                        {
                            try
                            {
                                var wmiobj = mo[wmiProperty];
                                if (wmiobj != null)
                                {
                                    if (wmiobj.GetType().IsArray)
                                    {
                                        result = String.Join(",", (string[])wmiobj);
                                    }
                                    else
                                    {
                                        result = wmiobj.ToString();
                                    }
                                }
                                break;
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the hardware ID.
        /// </summary>
        /// <returns></returns>
        public static string GetHardwareID()
        {
            if (string.IsNullOrEmpty(_hardwareid))
            {
                // Only the CPU identifier feeds the hardware ID; the BIOS, disk, board, video and
                // network values play no part in it.
                _hardwareid = NSecurity.GetHash(GetCPUID());
            }
            return _hardwareid;
        }

        /// <summary>
        /// Gets the CPUID.
        /// </summary>
        /// <returns></returns>
        public static string GetCPUID()
        {
            if (string.IsNullOrEmpty(_cpuid))
            {
                //Uses first CPU identifier
                //Usually consistent across different instances of the same OS. See Micrsoft Note http://support.microsoft.com/kb/310570
                string result = WMIQuery("Win32_Processor", "UniqueId");

                // The first non-empty value wins, in this order: UniqueId, ProcessorId, Name,
                // Manufacturer.
                if (result == "")
                {
                    //If no UniqueID, use ProcessorID
                    result = WMIQuery("Win32_Processor", "ProcessorId");

                    // MaxClockSpeed is appended only when both UniqueId and ProcessorId are empty,
                    // with no separator, e.g. a processor name followed directly by "3400".
                    if (result == "")
                    {
                        //If no ProcessorId, use Name
                        result = WMIQuery("Win32_Processor", "Name");

                        if (result == "")
                        {
                            //If no Name, use Manufacturer
                            result = WMIQuery("Win32_Processor", "Manufacturer");
                        }

                        //Add clock speed for extra security
                        result += WMIQuery("Win32_Processor", "MaxClockSpeed");
                    }
                }
                // Stored even when empty, in which case the next call runs every query again.
                _cpuid = result;
            }
            return _cpuid;
        }

        /// <summary>
        /// Bios the ID.
        /// </summary>
        /// <returns></returns>
        public static string BiosID()
        {
            // Six Win32_BIOS properties concatenated with no separator; each call enumerates the
            // class anew and reads the first instance.
            if (string.IsNullOrEmpty(_biosid))
            {
                //BIOS Identifier
                _biosid = WMIQuery("Win32_BIOS", "Manufacturer")
                + WMIQuery("Win32_BIOS", "SMBIOSBIOSVersion")
                + WMIQuery("Win32_BIOS", "IdentificationCode")
                + WMIQuery("Win32_BIOS", "SerialNumber")
                + WMIQuery("Win32_BIOS", "ReleaseDate")
                + WMIQuery("Win32_BIOS", "Version");
            }
            return _biosid;
        }

        /// <summary>
        /// Disks the ID.
        /// </summary>
        /// <returns></returns>
        public static string DiskID()
        {
            // Each value comes from the first Win32_DiskDrive instance that WMI returns; numeric
            // properties such as Signature and TotalHeads are appended as their ToString() text.
            if (string.IsNullOrEmpty(_diskid))
            {
                //Main physical hard drive ID
                _diskid = WMIQuery("Win32_DiskDrive", "Model")
                + WMIQuery("Win32_DiskDrive", "Manufacturer")
                + WMIQuery("Win32_DiskDrive", "Signature")
                + WMIQuery("Win32_DiskDrive", "TotalHeads");
            }
            return _diskid;
        }

        /// <summary>
        /// Motherboards the ID.
        /// </summary>
        /// <returns></returns>
        public static string MotherboardID()
        {
            // Four Win32_BaseBoard properties joined with no separator; a property that is null or
            // fails to read adds nothing.
            if (string.IsNullOrEmpty(_motherboardid))
            {
                //Motherboard ID
                _motherboardid = WMIQuery("Win32_BaseBoard", "Model")
                + WMIQuery("Win32_BaseBoard", "Manufacturer")
                + WMIQuery("Win32_BaseBoard", "Name")
                + WMIQuery("Win32_BaseBoard", "SerialNumber");
            }
            return _motherboardid;
        }

        /// <summary>
        /// Videos the ID.
        /// </summary>
        /// <returns></returns>
        public static string VideoID()
        {
            // Uses the first video controller that WMI enumerates, driver version followed by
            // name.
            if (string.IsNullOrEmpty(_videoid))
            {
                //Primary video controller ID
                _videoid = WMIQuery("Win32_VideoController", "DriverVersion")
                + WMIQuery("Win32_VideoController", "Name");
            }
            return _videoid;
        }

        /// <summary>
        /// Gets the MAC address.
        /// </summary>
        /// <returns></returns>
        public static string GetMacAddress()
        {
            if (string.IsNullOrEmpty(_macaddress))
            {
                // Taken from the first adapter whose IPEnabled reads "True"; if no adapter
                // qualifies the result is "" and is queried again on the next call.
                _macaddress = WMIQuery("Win32_NetworkAdapterConfiguration", "MACAddress", "IPEnabled");
            }
            return _macaddress;
        }


        /// <summary>
        /// Gets the IP address.
        /// </summary>
        /// <returns></returns>
        public static string GetIPAddress()
        {
            if (string.IsNullOrEmpty(_ipaddress))
            {
                // IPAddress is a string array, so the result can hold several addresses of one
                // adapter separated by commas.
                _ipaddress = WMIQuery("Win32_NetworkAdapterConfiguration", "IPAddress", "IPEnabled");
            }
            return _ipaddress;
        }

    }
}
