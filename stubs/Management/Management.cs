// Plain stand-in for the WMI classes of System.Management that HardDriveValidator calls, compiled
// into the net10.0 tests only: WMI does not exist here. Every query sees one disk with a made-up
// serial number.
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        public ManagementObjectSearcher(string queryString) { }

        public IEnumerable<ManagementObject> Get()
        {
            yield return new ManagementObject();
        }
    }

    public class ManagementObject
    {
        public object GetPropertyValue(string propertyName) => propertyName == "SerialNumber" ? "STUB-DISK-0001" : null;
    }
}
