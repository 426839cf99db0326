// Stand-in for the DeltaDNA SDK's ClientInfo (device and system facts): it reports the machine
// the program runs on.
using System;
using System.Runtime.InteropServices;

namespace DeltaDNA
{
    public static class ClientInfo
    {
        public static string DeviceName { get { return Environment.MachineName; } }
        public static string DeviceModel { get { return RuntimeInformation.OSArchitecture.ToString(); } }
        public static string OperatingSystem { get { return Environment.OSVersion.Platform.ToString(); } }
        public static string OperatingSystemVersion { get { return Environment.OSVersion.Version.ToString(); } }
    }
}
