// Missing product code (Miletra.Discovery.Model.Scan, .ScanOptions, .CredentialVault, .ScanQueue), written from their
// callers in 218-221: scan targets, credentials and exclusions as the hub's database holds them.
using System.Net;
using Miletra.Discovery.Model.Common;
using Miletra.Discovery.Model.CredentialVault;
using Miletra.Discovery.Model.OT;
using NetTools;

namespace Miletra.Discovery.Model.Scan
{
    public enum ScanTargetType
    {
        NoTargetType,
        IpRange
    }

    public class ScanTargetConfiguration : IEntity
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public ScanTargetType Type { get; set; }
        public string Target { get; set; }
        public ScanTargetConfigurationSource Source { get; set; }
        public Guid? SensorId { get; set; }
        public Sensor Sensor { get; set; }
        public List<ProtocolConfig> Protocols { get; set; } = [];
        public List<Schedule> Schedules { get; set; } = [];
        public List<DbCredential> Credentials { get; set; } = [];
        public List<ScanTargetCredential> ScanTargetCredentials { get; set; } = [];
        public List<ScanTargetExclusion> Exclusions { get; set; } = [];
    }

    public class ScanTargetExclusion : IEntity
    {
        public Guid Id { get; set; }
        public ScanTargetConfiguration ScanTarget { get; set; }
    }

    public class ScanTargetCredential
    {
        public Guid ScanCredentialId { get; set; }
        public Guid ScanTargetId { get; set; }
        public DbCredential ScanCredential { get; set; }
        public ScanTargetConfiguration ScanTarget { get; set; }
    }

    public class DbCredential : IEntity
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Properties { get; set; }
        public DateTime? LastValidated { get; set; }
        public ScanCredentialTypes CredentialTypes { get; set; }
        public string CredentialVaultMetaData { get; set; }
        public string CloudId { get; set; }
        public string CredentialSourceType { get; set; }
        public List<DbCredentialTag> Tags { get; set; } = [];
        public List<ScanTargetConfiguration> ScanTargets { get; set; } = [];
        public List<ScanTargetCredential> ScanTargetCredentials { get; set; } = [];
    }

    public class GlobalExclusion : IEntity
    {
        public Guid Id { get; set; }
    }

    public enum ScanServiceType;

    public enum ScannerTypeInfo;
}

namespace Miletra.Discovery.Model.Scan.ScanOptions
{
    public enum ScanTrigger
    {
        MANUAL
    }

    public enum ScanType
    {
        ManualScan,
        ScheduledScan
    }

    public partial class ScanOptions
    {
        public ScanType ScanType { get; set; }
        public ScannerType ScannerType { get; set; }
        public AdScanOptions AdScanOptions { get; set; }
        public IpScanOptions IpScanOptions { get; set; } = new();
        /// <summary>Credentials as the sensor keeps them (property values sealed for its RSA key).</summary>
        public List<ScanCredential> SensorEncryptedScanCredentials { get; set; } = [];

        /// <summary>A queue item for a scan of the current targets, the sensor's own networks noted beside them.</summary>
        public Miletra.Discovery.ScanQueue.ScanQueueItem<ScanOptions> MapToQueueItem(Miletra.Discovery.Common.IpAddress.IIpAddressDataProvider ipAddressDataProvider) =>
            new(Guid.NewGuid(), this, ScanType, ScannerType, [.. IpScanOptions.Targets], [.. ipAddressDataProvider.GetNetworkAddresses()]);

        /// <summary>Addresses, ranges or host names left out of a scan.</summary>
        public List<string> Exclusions { get; set; } = [];
    }

    public partial class IpScanOptions
    {
        public List<ScanTargetInfo> Targets { get; set; } = [];

        /// <summary>The addresses of the targets, the scan's exclusions left out when asked.</summary>
        public IEnumerable<IPAddress> GetIpAddresses(bool applyExclusions, ScanOptions scanOptions, Miletra.Discovery.Common.IDnsResolver dnsResolver)
            => GetIpsFromScanTargetInfos(applyExclusions, scanOptions, dnsResolver);
    }

    /// <summary>One target of an IP scan: an address, a range or a host name.</summary>
    public class ScanTargetInfo
    {
        public enum ScanTargetInfoType
        {
            None,
            Local,
            IpAddress,
            IpAddressRange,
            Name
        }

        public ScanTargetInfoType Type { get; set; }
        public IPAddress IpAddress { get; set; }
        public IPAddressRange IpAddressRange { get; set; }
        public string Fqdn { get; set; }

        public static ScanTargetInfo CreateInstance(IPAddress ipAddress) => new() { Type = ScanTargetInfoType.IpAddress, IpAddress = ipAddress };
    }

    public partial class AdScanOptions
    {
        public DateTime? LoggedOnSince => LoggedOnSinceTime?.ToDateTime();
        public List<string> OuFilters => [.. OuFilter];
        public List<string> SiteFilters => [.. SiteFilter];
    }
}

namespace Miletra.Discovery.Model.CredentialVault
{
    public class DbCredentialTag : IEntity
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public List<Miletra.Discovery.Model.Scan.DbCredential> Credentials { get; set; } = [];
    }

    public class CredentialVaultConfiguration : IEntity
    {
        public Guid Id { get; set; }
    }

    public class CredentialVaultConfigurationProperty;

    public enum CredentialVaultServiceType
    {
        None,
        Laps
    }

    /// <summary>One decrypted property of a scan credential.</summary>
    public record CredentialProperty(Miletra.Discovery.Model.Scan.ScanCredentialPropertyTypes Type, string Value);
}

namespace Miletra.Discovery.ScanQueue
{
    using Miletra.Discovery.Model.Scan;
    using Miletra.Discovery.Model.Scan.ScanOptions;

    /// <summary>A scan waiting in the sensor's queue.</summary>
    public record ScanQueueItem<T>(Guid Id, T Options, ScanType ScanType, ScannerType ScannerType, List<ScanTargetInfo> Targets, List<IPAddressRange> LocalNetworks);

    public interface IScanQueueManager<T>
    {
        /// <summary>Queues <paramref name="item"/> as a scan started by a running one; false when it is not taken.</summary>
        bool TryEnqueueAsChildScan(ScanQueueItem<T> item);
    }
}
