// 224's own missing constants, written from their callers in 224 (values: the tools' own keys and names).
namespace Miletra.IT.Sensor.Unix.Constants
{
    /// <summary>Distribution names searched for as whole words in the release text.</summary>
    public static partial class DistributionConstants
    {
        public const string Ubuntu = "Ubuntu";
        public const string Debian = "Debian";
        public const string Rhel = "Red Hat";
        public const string Fedora = "Fedora";
        public const string Solaris = "Solaris";
        public const string MacOS = "macOS";
        public const string Aix = "AIX";
    }

    /// <summary>Distribution names as the backend knows them (substring matches in DistributionConstants).</summary>
    public static class UnixDistributionTypeConstants
    {
        public const string Ubuntu = "Ubuntu";
        public const string Raspbian = "Raspbian";
        public const string Debian = "Debian";
        public const string Kali = "Kali";
        public const string AwsLinux = "AWS";
        public const string AmazonLinux = "Amazon Linux";
        public const string Fedora = "Fedora";
        public const string CentOS = "CentOS";
        public const string RedHat = "Red Hat";
        public const string OracleServer = "Oracle";
        public const string Solaris = "Solaris";
    }
}

namespace Miletra.IT.Sensor.Unix.Constants.ParsingObjectKeys
{
    /// <summary>Keys of Solaris <c>smbios -t SMB_TYPE_PROCESSOR</c> output.</summary>
    public static class SmbiosKey
    {
        public const string Type = "Type";
        public const string Socket = "Socket Upgrade";
        public const string Voltage = "Supported Voltages";
        public const string MaxSpeed = "Maximum Speed";
        public const string Status = "Processor Status";
        public const string Family = "Family";
        public const string ExternalClock = "External Clock Speed";
        public const string CurrentSpeed = "Current Speed";
        public const string SerialNumber = "Serial Number";
        public const string Manufacturer = "Manufacturer";
        public const string Id = "CPUID";
        public const string Version = "Version";
    }

    /// <summary>Column names of the <c>dpkg-query -l</c> table.</summary>
    public static class DebianDataPointsKeyName
    {
        public const string DpkgStatusAbbrev = "||/";
        public const string SourceVersion = "Version";
    }
}

namespace Miletra.IT.Sensor.Unix.Enums
{
    /// <summary>DMI structure types (dmidecode -t).</summary>
    public enum DmiDecodeType
    {
        Bios = 0,
        System = 1,
        Baseboard = 2,
        Chassis = 3,
        Processor = 4,
        MemoryController = 5,
        MemoryModule = 6,
        MemoryDevice = 17
    }
}

namespace Miletra.IT.Sensor.Unix
{
    public static class SystemConstants
    {
        /// <summary>Where Linux distributions install dmidecode.</summary>
        public const string DmiDecodeLinux = "/usr/sbin/dmidecode";
    }

    public static class DetectionMessages
    {
        /// <summary>IPv4 loopback addresses begin so.</summary>
        public const string IpAdapterLoopback = "127.";
    }

    public static class AdditionalCommandParameter
    {
        /// <summary>hwinfo's option for the long listing.</summary>
        public const string ListExtended = "--listmd";
    }
}
